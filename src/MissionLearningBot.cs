/*
 * Targeting lesson: spawns a waiting Rah66 bot on Team2 and marks it as the GUI target. It ends
 * after the player hits the bot with a bullet, then a rocket, then an auto-aiming rocket, in that
 * order.
 */
using System;
using UnityEngine;

public class MissionLearningBot : MissionStateBase
{
    #region Constants and Fields

    /// <summary>
    /// Steps run from 0 to 3: 0 waits for a bullet hit, 1 for a rocket, 2 for an auto-aim rocket,
    /// and 3 means done.
    /// </summary>
    private int state;

    #endregion

    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);

        state = 0;

        GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.BulletEnemy);
        InitEnemyHelicopter();
    }

    private void InitEnemyHelicopter()
    {
        HelicopterAI botAI = LoadBot(Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType.Rah66, new Vector3(-340, 150, -500), Team.Team2);

        botAI.HelicopterHit += OnBotHit;
        botAI.SetBotState(HelicopterBotState.Wait);

        GuiManager.Instance.SetGuiTarget(new GuiTarget(botAI.Transform, false));
    }

    private void OnBotHit(object sender, HitEventArgs e)
    {
        // Прибавим бот хп
        ((HelicopterAI) sender).HelicopterInfo.HitPoints += 1000;

        // A hit advances the step only when its type matches the current step. An out-of-order
        // hit, such as a rocket at step 0, changes nothing besides the added hit points.
        switch (e.ProjectileType)
        {
            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Bullet:
            {
                if (state == 0)
                {
                    state++;
                    GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.MissileEnemy);
                }
            }
                break;

            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Rocket:
            {
                if (state == 1)
                {
                    state++;
                    GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.AutoAimEnemy);
                }
            }
                break;

            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.RocketWithAutoAiming:
            {
                if (state == 2)
                {
                    state++;
                    OnMissionStateEnded(new EventArgs());
                }
            }
                break;
        }
    }

    #endregion
}
