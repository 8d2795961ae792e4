/*
 * Spawns six friendly air-defence emplacements on Team1, with health scaled by difficulty, plus a
 * patrol zone object. It then tracks how many of them remain as each is destroyed.
 */
using System;
using UnityEngine;

public class MissionDefencePvo : MissionStateBase
{
    #region Fields

    private int countLivePvo;

    #endregion

    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        LoadPvo();
    }

    private void LoadPvo()
    {
        // Starts at 6 to match the six emplacements loaded below; each destruction lowers it by
        // one.
        countLivePvo = 6;
        // Health is 20000 divided by the integer difficulty, so a higher value gives weaker
        // emplacements.
        float health = 20000f / (int)MissionManager.MissionDescription.ComplexityDegree;

        LoadPvoBullet(new Vector3(-180, 17, -960), Team.Team1, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoBullet(new Vector3(215, 86, -255), Team.Team1, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoRocket(new Vector3(175, 20, -915), Team.Team1, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoRocket(new Vector3(-180, 20, -360), Team.Team1, health).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoBulletAuto(new Vector3(-120, 20, 10), Team.Team1, health, true).MissionObjectDestroyed += OnPvoDestroyed;
        LoadPvoRocketAuto(new Vector3(272, 22, -864), Team.Team1, health, true).MissionObjectDestroyed += OnPvoDestroyed;

        GameObject zone = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Objects/Missions/Prefabs/greatIndustryPVOpatrolCollision_Defense_prefab"), new Vector3(182.6636f, 15, -717.6739f), Quaternion.identity);
        // The fixed name replaces the default name Unity gives instantiated clones.
        zone.name = "PVOPatrollingZone";
    }

    private void OnPvoDestroyed(object sender, EventArgs e)
    {
        countLivePvo--;
        if (Version.IsHdCapable)
        {
            // The explosion appears at the destroyed emplacement's position, and only on
            // HD-capable devices.
            PvoRocketObject pvoObject = (PvoRocketObject)sender;
            UnityEngine.Object.Instantiate(GameContent.Instance.PvoExplosion, pvoObject.Transform.position, Quaternion.identity);
        }
    }

    #endregion
}
