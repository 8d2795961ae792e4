/*
 * A mission target whose health drops only from enemy hits, from helicopters or, for negative ids,
 * from other mission objects. As its health falls it swaps its visual base model through five
 * stages and keeps the GUI health text current. At zero health it plays an effect, raises the
 * destroyed event, leaves the manager and destroys itself.
 */
using System;
using UnityEngine;

public class MainTargetObject : MissionObject
{
    #region Fields

    private GameObject baseObject;
    private float maxHealth;
    private int state;

    #endregion

    #region Methods

    public override void Hit(int playerId, int damage)
    {
        Helicopter hitter = PlayerFactory.GetHelicopter(playerId);

        if (hitter != null)
        {
            if (hitter.PlayerTeam != PlayerTeam)
            {
                Health -= damage;
            }
        }

        if (playerId < 0)
        {
            if (MissionManager.Instance != null)
            {
                MissionObject missionObject = MissionManager.Instance.GetMissionObjectById(playerId);
                if (missionObject != null)
                {
                    if (missionObject.PlayerTeam != PlayerTeam)
                    {
                        Health -= damage;
                    }
                }
            }
        }

        // Stage s advances when health reaches maxHealth*(1-0.2*s). With maxHealth 1000, stage 1
        // ends at 800, then 600, 400 and 200. Stage 5 is the last, and at most one stage advances
        // per hit.
        if (state < 5)
        {
            if (Health <= maxHealth*(1 - 0.2f * state))
            {
                state++;
                Destroy(baseObject);
                GenerateBaseObject();
            }
        }

        GuiManager.Instance.UpdateMissionObjectHealth(this, string.Format("{0}/{1}", Health, maxHealth));

        if (Health <= 0)
        {
            InstantiateObject(Resources.Load("Prefabs/eff heli_death"), Transform.position, Quaternion.identity, 0);
            OnMissionObjectDestroyed(new EventArgs());
            manager.RemoveMissionObject(UserId);

            Destroy(gameObject);
        }
    }

    public override void Init(int userId, Team playerTeam, float health, MissionManager missionManager, bool isShar = false)
    {
        base.Init(userId, playerTeam, health, missionManager, isShar);

        maxHealth = health;
        state = 1;

        GenerateBaseObject();

        GuiManager.Instance.UpdateMissionObjectHealth(this, string.Format("{0}/{1}", Health, maxHealth));
    }

    private void GenerateBaseObject()
    {
        // Loads "base_0" plus the stage number, so stages 1 to 5 map to base_01 to base_05,
        // parented at the target's origin.
        baseObject = InstantiateObject(Resources.Load("Objects/Missions/Prefabs/base_0" + state), Vector3.zero, Quaternion.identity, 0);
        baseObject.transform.parent = Transform;
        baseObject.transform.localPosition = Vector3.zero;
        baseObject.transform.Rotate(Vector3.right, 270);
    }

    #endregion
}
