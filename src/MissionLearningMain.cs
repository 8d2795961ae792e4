/*
 * Sets up the tutorial: puts the player's helicopter at a fixed point, turned 160 degrees about
 * the up axis. It gets 100 hit points and no bullets, rockets or auto-aim rockets, so the ammo
 * lessons start empty.
 */
using Assets.Scripts.Localization;
using UnityEngine;

public class MissionLearningMain : MissionStateBase
{
    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);

        InitMineHelicopterPosition();
    }

    private static void InitMineHelicopterPosition()
    {
        Helicopter mineHelicopter = PlayerFactory.GetMineHelicopter();
        mineHelicopter.Transform.position = new Vector3(-340, 150, 1000);
        mineHelicopter.Transform.rotation = Quaternion.identity;
        mineHelicopter.Transform.Rotate(Vector3.up, 160);

        mineHelicopter.HelicopterInfo.HitPoints = 100;
        mineHelicopter.HelicopterInfo.Bullets = 0;
        mineHelicopter.HelicopterInfo.Rockets = 0;
        mineHelicopter.HelicopterInfo.AutoAimingRockets = 0;
    }

    #endregion
}
