/*
 * Moves a projectile along its forward axis each frame and, off the client, detects hits by
 * raycasting the segment travelled since the previous frame. Init sets type, owner, damage, speed
 * and target; Start then captures the camera and the starting position. Each Update steers
 * auto-aiming rockets and runs UpdatePhysics on the segment from PrevPosition, then advances the
 * projectile, so each ray covers the previous frame's move. Subclasses may replace UpdatePhysics;
 * the base version also removes any projectile older than 22.5 real seconds.
 */
using System;
using UnityEngine;

public abstract class ProjectileBase : UnityBehaviour
{
    /// <summary>
    /// Seconds of game time left before a host-side projectile bursts in place; set to 15 in Start
    /// and reduced in UpdateServer.
    /// </summary>
    private float lifeTime;
    private DateTime startTime;

    [HideInInspector]
    public int Damage { get; private set; }

    [HideInInspector]
    public int Id { get; private set; }

    [HideInInspector]
    public bool IsRocket
    {
        get { return Type != Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Bullet; }
    }

    [HideInInspector]
    public int PlayerId { get; private set; }

    [HideInInspector]
    public float Speed { get; private set; }

    public int TargetUserId { get; set; }

    [HideInInspector]
    public Irrelevant.Assets.Scripts.World.Projectile.ProjectileType Type { get; private set; }

    protected Transform CameraTransform { get; private set; }

    protected Vector3 PrevPosition { get; set; }

    /// <summary>
    /// CorrectFireTarget runs once for every type, so a projectile with a target user turns one
    /// step toward it at launch. The sound is local when the shooter is the local user.
    /// </summary>
    public void Init(Irrelevant.Assets.Scripts.World.Projectile.ProjectileType type, int id, int playerId,
                           int damage, float speed,
                           int fireTargetUserId)
    {
        Type = type;
        Id = id;
        PlayerId = playerId;
        Damage = damage;
        Speed = speed;
        TargetUserId = fireTargetUserId;

        CorrectFireTarget();
        PlaySound(Transform.position, playerId == PlayerFactory.Instance.UserId);
    }

    protected void ShowExplosion(Collider colisionCollider, int projectileId, Vector3 point)
    {
        switch (Type)
        {
            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.RocketWithAutoAiming:
                ProjectileFactory.Instance.ShowAutoAimingRockerExplosion(colisionCollider, projectileId, point);
                break;
            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Rocket:
                ProjectileFactory.Instance.ShowRockerExplosion(colisionCollider, projectileId, point);
                break;
            case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Bullet:
                ProjectileFactory.Instance.ShowBulletExplosion(colisionCollider, projectileId, point);
                break;
        }
    }

    protected override void Start()
    {
        startTime = DateTime.Now;
        lifeTime = 15.0f;
        CameraTransform = Camera.main.transform;
        PrevPosition = Transform.position;
    }

    protected override void Update()
    {
        if (Type == Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.RocketWithAutoAiming)
        {
            CorrectFireTarget();
        }
        UpdatePhysics();
        UpdateClient();
    }

    protected virtual void UpdatePhysics()
    {
        if (!Network.isClient)
        {
            UpdateServer();
        }

        // Measured on the system clock from Start, unlike lifeTime, so it does not follow
        // Time.timeScale.
        if ((DateTime.Now - startTime).TotalSeconds > 22.5)
        {
            ProjectileFactory.Instance.RemoveProjectile(Id);
        }
    }

    /// <summary>
    /// Decoy chosen once the targeted helicopter has launched IRCM; when it is set, the rocket
    /// follows it in place of the helicopter.
    /// </summary>
    IRCM AutoAimingRocketIRCMTarget;
    void CorrectFireTarget()
    {
        if (AutoAimingRocketIRCMTarget != null)
        {
            Vector3 ircmPosition = AutoAimingRocketIRCMTarget.Position;
            var dir = (ircmPosition - Transform.position).normalized;
            var currentDir = (Transform.forward*Speed).normalized;
            // Adds a unit step toward the target scaled by deltaTime × 1.5, e.g. 0.03 at a 0.02 s
            // frame, then renormalizes, so the rocket turns gradually.
            currentDir += ((dir - currentDir).normalized * Time.deltaTime * 1.5f);
            Transform.forward = currentDir.normalized;
            return;
        }
        if (TargetUserId > 0)
        {
            Helicopter helicopter = PlayerFactory.GetHelicopter(TargetUserId);
            if (helicopter != null)
            {
                bool isHelicopterLaunchIRCM = IRCMManager.IsHelicopterLaunchedIRCM(TargetUserId);
                if (!isHelicopterLaunchIRCM)
                {
                    Vector3 helicopterPosition = helicopter.Model.Body.position;
                    var dir = (helicopterPosition - Transform.position).normalized;
                    var currentDir = (Transform.forward*Speed).normalized;
                    currentDir += ((dir - currentDir).normalized*Time.deltaTime*1.5f);
                    Transform.forward = currentDir.normalized;
                }
                else
                {
                    // The decoy is picked near the rocket's current position, and
                    // RemoveFromMeProjectile is called with its id; later frames take the decoy
                    // branch above.
                    AutoAimingRocketIRCMTarget = IRCMManager.GetBestMatchIRCM(Transform.position, TargetUserId);
                    ProjectileFactory.Instance.RemoveFromMeProjectile(Id);
                }
            }
        }
    }

    private void PlaySound(Vector3 position, bool isLocal)
    {
        // Only rockets with a target play the targeting sound: unpositioned for the local shooter,
        // and at the launch point for others.
        if (IsRocket && TargetUserId > 0)
        {
            if (isLocal)
            {
                AudioManager.Play(AudioEvent.FireRocketWithTargeting, 1, 1f);
            }
            else
            {
                AudioManager.Play(AudioEvent.FireRocketWithTargeting, position);
            }
        }
    }

    private void UpdateClient()
    {
        Transform.Translate(Speed*Vector3.forward*Time.deltaTime);
    }

    private void UpdateServer()
    {
        lifeTime -= Time.deltaTime;

        Vector3 heading = Transform.position - PrevPosition;
        var ray = new Ray(PrevPosition, heading);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, heading.magnitude))
        {
            // Trigger colliders get no explosion, but HitManager.CheckHits still receives every
            // hit.
            if (!hit.collider.isTrigger)
            {
                ShowExplosion(hit.collider, Id, hit.point);
            }

            Assets.Scripts.Utils.HitUtils.HitManager.CheckHits(this, hit);
        }
        else
        {
            // With no hit, an expired projectile bursts at its current position, while leaving the
            // world removes it without an explosion.
            if (GameContent.OutWorld(Transform.position) || lifeTime <= 0)
            {
                if (lifeTime <= 0)
                {
                    ShowExplosion(hit.collider, Id, Transform.position);
                }
                else
                {
                    ProjectileFactory.Instance.RemoveProjectile(Id);
                }
            }
        }
        PrevPosition = Transform.position;
    }
}
