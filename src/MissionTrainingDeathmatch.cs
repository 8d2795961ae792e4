/*
 * Runs a training duel against one bot. Init picks the bot's helicopter model by complexity,
 * resets both death counts and shows them, then subscribes to the player's death and loads the
 * first bot. Each bot death raises the enemy count and loads a new bot until five kills end the
 * mission. Each player death raises the self count, and five fail the mission. isEnd stops both
 * handlers once either limit is hit, and the bonus depends on how many of the five player lives
 * were left.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

///<summary>Дуэль с ботом</summary>
public class MissionTrainingDeathmatch : MissionStateBase
{
    /// <summary>
    /// Bot deaths so far; the fifth ends the mission as won.
    /// </summary>
    private int countEnemyDeath;
    /// <summary>
    /// Player deaths so far; it cannot pass five because the handler stops counting once isEnd is
    /// set.
    /// </summary>
    private int countSelfDeath;
    private HelicopterModelType model;
    /// <summary>
    /// Set when either count reaches five; both death handlers ignore later events.
    /// </summary>
    private bool isEnd;

    public override float GetMissionBonus1()
    {
        float result = 0;
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                // Pays for lives left out of five, so the result is never negative: Normal with 2
                // player deaths gives (5 - 2) * 2000 = 6000. An unmatched complexity returns 0.
                result = (5 - countSelfDeath) * 1000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                result = (5 - countSelfDeath) * 2000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                result = (5 - countSelfDeath) * 3000;
                break;
        }
        return result;
    }

    public override float GetMissionEarning()
    {
        // Flat payout per complexity; stays 0 for any other value.
        float result = 0;
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                result = 10000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                result = 12000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                result = 15000;
                break;
        }
        return result;
    }

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                model = HelicopterModelType.Uh1;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                model = HelicopterModelType.Mi24;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                model = HelicopterModelType.Ka58;
                break;
        }
        //Рейтинг
        countEnemyDeath = 0;
        countSelfDeath = 0;
        isEnd = false;
        // Shows 0:0 before any death happens.
        GuiManager.Instance.SetDeathmatchRatings(countEnemyDeath, countSelfDeath, false);
        //Вертолеты
        InitMineHelicopter();
        // The player's handler is subscribed before the first bot exists.
        InitEnemyHelicopter();
    }

    private void InitEnemyHelicopter()
    {
        // Every bot, including each replacement, spawns at respawn point 1 on Team2 and aims
        // through SearchNearestTarget.
        HelicopterAI enemy = LoadBot(model, RespawnManager.Instance.GetRespawnPoint(1), Team.Team2);
        enemy.HelicopterDied += new EventHandler(OnEnemyDied);
        enemy.SetSearchNearestTargetHandler(new HelicopterAI.SearchTargetHandler(SearchNearestTarget));
    }

    private void InitMineHelicopter()
    {
        Helicopter helicopter = PlayerFactory.GetMineHelicopter();
        helicopter.HelicopterDied += new EventHandler(OnSelfDied);
    }
    
    private void OnEnemyDied(object sender, EventArgs e)
    {
        if (!isEnd)
        {
            countEnemyDeath++;
            GuiManager.Instance.SetDeathmatchRatings(countEnemyDeath, countSelfDeath, false);
            // Fewer than five kills load a replacement, so this mission keeps one bot of its own
            // at a time.
            if (countEnemyDeath >= 5)
            {
                isEnd = true;
                OnMissionStateEnded(new EventArgs());
            }
            else
            {
                InitEnemyHelicopter();
            }
        }
    }

    private void OnSelfDied(object sender, EventArgs e)
    {
        // No new player helicopter is created here; only the count and the score display change.
        if (!isEnd)
        {
            countSelfDeath++;
            GuiManager.Instance.SetDeathmatchRatings(countEnemyDeath, countSelfDeath, false);
            if (countSelfDeath >= 5)
            {
                isEnd = true;
                OnMissionStateFailed(new EventArgs());
            }
        }
    }

    private Transform SearchNearestTarget()
    {
        // Given to each bot as its target search; returns the player's body transform, or null
        // when there is no player helicopter.
        Helicopter helicopter = PlayerFactory.GetMineHelicopter();
        if (helicopter != null)
        {
            return helicopter.Model.BodyObject;
        }
        return null;
    }
}
