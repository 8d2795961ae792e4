/*
 * Sets up the enemy air-defence stage. It spawns a fixed set of gun and rocket emplacements on
 * Team2, with health scaled by difficulty, plus a patrol zone object, and counts each one
 * destroyed. Eight emplacements always load, and two more are added at higher difficulty values.
 */
using System;
using UnityEngine;

public class MissionAttackPvo : MissionStateBase
{
    #region Fields

    /// <summary>
    /// Number of emplacements destroyed so far; LoadPvo resets it.
    /// </summary>
    private int countDeadPvo;

    #endregion

    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        LoadPvo();
    }

    private void LoadPvo()
    {
        countDeadPvo = 0;
        // Every emplacement gets 4 times the integer difficulty value as health.
        float health = 4 * (int)MissionManager.MissionDescription.ComplexityDegree;

        LoadPvoBullet(new Vector3(-180, 17, -960), Team.Team2, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoBullet(new Vector3(215, 86, -255), Team.Team2, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoRocket(new Vector3(175, 20, -915), Team.Team2, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoRocket(new Vector3(-180, 20, -360), Team.Team2, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoBulletAuto(new Vector3(-120, 20, 10), Team.Team2, health, true).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoRocketAuto(new Vector3(272, 22, -864), Team.Team2, health, true).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoRocket(new Vector3(-886, 111, 113), Team.Team2, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoRocket(new Vector3(-1600.684f, 353.9532f, -711.5034f), Team.Team2, health).MissionObjectDestroyed += OnPvoDestroyed;
        // The two extra rocket emplacements load only when the difficulty's integer value exceeds
        // 50.
        if ((int)MissionManager.MissionDescription.ComplexityDegree > 50)
        {
            LoadPvoRocket(new Vector3(-1091.183f, 8.211044f, -429.4174f), Team.Team2, health).MissionObjectDestroyed += OnPvoDestroyed;
            LoadPvoRocket(new Vector3(315.9136f, 15.47188f, 869.2166f), Team.Team2, health).MissionObjectDestroyed += OnPvoDestroyed;
        }

        GameObject zone = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Objects/Missions/Prefabs/greatIndustryPVOpatrolCollision_Attack_prefab"), new Vector3(182.6636f, 15, -717.6739f), Quaternion.identity);
        // The fixed name replaces the default name Unity gives instantiated clones.
        zone.name = "PVOPatrollingZone";
    }

    private void OnPvoDestroyed(object sender, EventArgs e)
    {
        countDeadPvo++;
        if (Version.IsHdCapable)
        {
            // The sender is read as a PvoRocketObject so the explosion appears at its position;
            // only HD-capable devices get the effect.
            PvoRocketObject pvoObject = (PvoRocketObject)sender;
            UnityEngine.Object.Instantiate(GameContent.Instance.PvoExplosion, pvoObject.Transform.position, Quaternion.identity);
        }
    }

    #endregion
}
