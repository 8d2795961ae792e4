/*
 * Base for destructible mission targets. It holds health, team, id and priority and takes damage
 * through Hit. When health reaches zero it raises its destroyed event, leaves the manager's
 * registry and removes its game object, with an explosion effect. Init must run before Hit,
 * because Hit uses the manager that Init stores.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

public class MissionObject : UnityBehaviour
{
    #region Fields

    private float health;
    private bool isDestroyed;
    /// <summary>
    /// Chooses which destruction effect Hit plays.
    /// </summary>
    private bool isShar;

    #endregion

    #region Events

    public event EventHandler MissionObjectDestroyed;

    #endregion

    #region Properties

    public float Health
    {
        get { return health; }
        // Clamped so that health never drops below zero.
        protected set { health = Mathf.Max(0, value); }
    }

    public virtual string IndicatorTexturePath
    {
        get { return "Textures/ggui house marker"; }
    }

    public Team PlayerTeam { get; set; }

    public int Priority { get; set; }

    public int UserId { get; set; }

    #endregion

    public bool NeedShowHealth
    {
        get
        {
            return needShowHealth;
        }
        set
        {
            needShowHealth = value;
        }
    }

    private bool needShowHealth = true;

    #region Methods

    protected MissionManager manager;

    public virtual void Hit(int playerId, int damage)
    {
        // The flag makes later hits on a destroyed object do nothing, so the event fires only
        // once.
        if (!isDestroyed)
        {
            // For example, health 100 and damage 150 gives 0 through the clamp, which triggers
            // destruction.
            Health -= damage;
            if (Health <= 0)
            {
                isDestroyed = true;
                OnMissionObjectDestroyed(new EventArgs());
                manager.RemoveMissionObject(UserId);
                // Unity's Destroy takes effect at the end of the frame, so transform.position can
                // still be read below.
                Destroy(gameObject);

                if (isShar)
                {
                    Instantiate(Resources.Load("Prefabs/eff shar_kill"), transform.position,
                        Quaternion.identity);
                    AudioManager.Play(AudioEvent.ExplosionObject, transform.position);
                }
                else
                {
                    ProjectileFactory.ShowExplosion(transform.position);
                }
            }
        }
    }

    public virtual void Init(int userId, Team playerTeam, float health, MissionManager missionManager, bool isShar)
    {
        isDestroyed = false;
        UserId = userId;
        PlayerTeam = playerTeam;
        Health = health;
        manager = missionManager;
        this.isShar = isShar;
    }

    public void OnMissionObjectDestroyed(EventArgs e)
    {
        // Copying the delegate to a local keeps the null check and the call on the same handler
        // list.
        EventHandler handler = MissionObjectDestroyed;
        if (handler != null) handler(this, e);
    }

    #endregion
}
