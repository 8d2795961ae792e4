/*
 * Spawns, tracks and removes projectiles and shows explosion effects. The Fire methods count shots
 * in the local pilot profile, draw a random id and reach RpcSpawn. RpcSpawn instantiates the
 * prefab for the type, initializes it and stores it in Projectiles under that id. Auto-aiming
 * rockets aimed at the local user also go into SentToMeProjectiles, which keeps the under-attack
 * sound loop and rocket alarm on until it empties. Explosion methods instantiate effects and drop
 * the projectile's entry. The static methods use Instance, which Awake sets, so a factory must
 * have woken before anything is fired.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ProjectileFactory : UnityBehaviour
{
    /// <summary>
    /// Keyed by the projectile's unique id; Dictionary.Add throws if the same id is spawned twice.
    /// </summary>
    private static readonly Dictionary<int, ProjectileBase> Projectiles = new Dictionary<int, ProjectileBase>();
    /// <summary>
    /// Ids of auto-aiming rockets aimed at the local user; as a list it keeps duplicates, and
    /// Remove takes out one copy.
    /// </summary>
    private static readonly List<int> SentToMeProjectiles = new List<int>();

    public static ProjectileFactory Instance { get; private set; }

    public static void FireBullet(Vector3 position, Vector3 forward, int playerId, int damage, float speed)
    {
        if (PlayerFactory.IsMineHelicopter(playerId))
        {
            Profile.Pilot.BulletShotCount++;
        }

        // Bullets and plain rockets call RpcSpawn directly with target 0, so they never trigger
        // the alarm.
        Instance.RpcSpawn((int)ProjectileType.Bullet, position, forward, playerId, damage, speed, 0, GenerateUniqueId());
    }

    public static void FireRocket(Vector3 position, Vector3 forward, int playerId, int damage, float speed)
    {
        if (PlayerFactory.IsMineHelicopter(playerId))
        {
            Profile.Pilot.RocketShotCount++;
        }

        Instance.RpcSpawn((int)ProjectileType.Rocket, position, forward, playerId, damage, speed, 0, GenerateUniqueId());
    }

    public static void FireRocketWithAutoAiming(ProjectileType projectileType, Vector3 position, Vector3 forward, int playerId, int damage, float speed, int fireTargetUserId)
    {
        if (PlayerFactory.IsMineHelicopter(playerId))
        {
            Profile.Pilot.AutoRocketShotCount++;
        }

        var uniqueId = GenerateUniqueId();
        // When RpcCall returns false, the rocket is spawned locally with the same id.
        if (!Instance.RpcCall(RpcFunction.RpcSpawn, (int) projectileType, position, forward, playerId, damage, speed, fireTargetUserId, uniqueId))
        {
            Instance.RpcSpawn((int) projectileType, position, forward, playerId, damage, speed, fireTargetUserId, uniqueId);
        }
    }

    /// <summary>
    /// Destroys every tracked object that still exists, clears both collections and always switches
    /// the alarm and sound off.
    /// </summary>
    public static void RemoveProjectiles()
    {
        foreach (var kvp in Projectiles)
        {
            var projectile = kvp.Value;
            if (projectile != null && projectile.gameObject)
            {
                Destroy(projectile.gameObject);
            }
        }

        Projectiles.Clear();

        SentToMeProjectiles.Clear();

        AudioManager.StopPlayLoop(AudioEvent.UnderAttack);
        GuiManager.Instance.ShowRocketAlarm(false);
    }

    public static void ShowExplosion(Vector3 position)
    {
        if (GameContent.Instance != null)
        {
            Instantiate(GameContent.Instance.Explosion, position, Quaternion.identity);
            AudioManager.Play(AudioEvent.ExplosionObject, position);
        }
    }

    /// <summary>
    /// Also removes the id from the sent-to-me list even if it was not tracked, and turns the alarm
    /// off once that list is empty.
    /// </summary>
    public void RemoveProjectile(int id)
    {
        ProjectileBase projectile;
        if (Projectiles.TryGetValue(id, out projectile))
        {
            Destroy(projectile.gameObject);
            Projectiles.Remove(id);
        }

        SentToMeProjectiles.Remove(id);
        if (SentToMeProjectiles.Count == 0)
        {
            AudioManager.StopPlayLoop(AudioEvent.UnderAttack);
            GuiManager.Instance.ShowRocketAlarm(false);
        }
    }

    public static bool IsExistProjectilesSentToMe()
    {
        return SentToMeProjectiles.Count != 0;
    }

    public void RemoveFromMeProjectile(int id)
    {
        SentToMeProjectiles.Remove(id);
        if (SentToMeProjectiles.Count == 0)
        {
            AudioManager.StopPlayLoop(AudioEvent.UnderAttack);
            GuiManager.Instance.ShowRocketAlarm(false);
        }
    }

    public void ShowAutoAimingRockerExplosion(Collider colisionCollider, int projectileId, Vector3 position)
    {
        if (!RpcCall(RpcFunction.RpcShowAutoAimingRockerExplosion, projectileId, position))
        {
            RpcShowAutoAimingRockerExplosion(projectileId, position);
        }
    }

    public void ShowBulletExplosion(Collider colisionCollider, int projectileId, Vector3 position)
    {
        if (Helicopter.MinePosition != Vector3.zero &&
            GameContent.Instance != null)
        {
            var distance = Vector3.Distance(Helicopter.MinePosition, position);
            // Bullet impacts show only within 1000 units of the local helicopter and never when
            // its position is zero; the projectile is removed either way.
            if (distance < 1000)
            {
                Instantiate(GameContent.Instance.BulletExplosion, position, Quaternion.identity);
            }
        }

        RemoveProjectile(projectileId);
    }

    public void ShowHelicopterExplosion(Collider collisionCollider, int helicopterId)
    {
        // Water is a collider named "water" in any letter case; a null collider counts as ground.
        if (IsWater(collisionCollider))
        {
            if (!RpcCall(RpcFunction.RpcShowHelicopterWaterExplosion, helicopterId))
            {
                RpcShowHelicopterWaterExplosion(helicopterId);
            }
        }
        else
        {
            if (!RpcCall(RpcFunction.RpcShowHelicopterExplosion, helicopterId))
            {
                RpcShowHelicopterExplosion(helicopterId);
            }
        }
    }

    public void ShowRockerExplosion(Collider colisionCollider, int projectileId, Vector3 position)
    {
        if (Helicopter.MinePosition != Vector3.zero &&
            GameContent.Instance != null)
        {
            var distance = Vector3.Distance(Helicopter.MinePosition, position);
            // Rocket impacts have a 2000-unit range and use the water explosion when the collider
            // is water.
            if (distance < 2000)
            {
                Instantiate(IsWater(colisionCollider) ? GameContent.Instance.ExplosionWater : GameContent.Instance.Explosion, position, Quaternion.identity);
            }
        }

        RemoveProjectile(projectileId);
    }

    public static void PauseAllProjectiles()
    {
        // Toggles active on every tracked object; RemoveProjectiles and RemoveProjectile are what
        // drop entries.
        foreach (var projectile in Projectiles)
        {
            projectile.Value.gameObject.active = false;
        }
    }

    public static void ResumeAllProjectiles()
    {
        foreach (var projectile in Projectiles)
        {
            projectile.Value.gameObject.active = true;
        }
    }

    protected override void Awake()
    {
        Instance = this;
    }

    [RPC]
    protected void RpcShowAutoAimingRockerExplosion(int projectileId, Vector3 position)
    {
        if (GameContent.Instance != null)
        {
            // May move the effect onto the target helicopter before instantiating it; the simpler
            // Explosion is used on builds that are not HD-capable.
            CorrectExplosionPosition(projectileId, ref position);

            Instantiate(Version.IsHdCapable ? GameContent.Instance.RocketExplosion : GameContent.Instance.Explosion, position, Quaternion.identity);
        }

        RemoveProjectile(projectileId);
    }

    [RPC]
    protected void RpcShowHelicopterExplosion(int helicopterId)
    {
        if (GameContent.Instance != null)
        {
            var helicopter = PlayerFactory.GetHelicopter(helicopterId);
            if (helicopter != null)
            {
                // Runs only when game content is loaded and the helicopter is found; its death
                // effect is hidden before the explosion is shown.
                helicopter.HideDeathEffect();

                ShowHelicopterExplosion(GameContent.Instance.HelicopterExplosion, helicopter.Transform.position, helicopter.UserId);
            }
        }
    }

    [RPC]
    protected void RpcShowHelicopterWaterExplosion(int helicopterId)
    {
        if (GameContent.Instance != null)
        {
            var helicopter = PlayerFactory.GetHelicopter(helicopterId);
            if (helicopter != null)
            {
                helicopter.HideDeathEffect();

                ShowHelicopterExplosion(GameContent.Instance.HelicopterExplosionWater, helicopter.Transform.position, helicopter.UserId);
            }
        }
    }

    [RPC]
    protected void RpcSpawn(int projectileType, Vector3 position, Vector3 forward, int playerId, int damage, float speed, int fireTargetUserId, int uniqueId)
    {
        if (GameContent.Instance != null)
        {
            var original = GetOriginal((ProjectileType)projectileType);

            GameObject newObject = (GameObject)Instantiate(original, position, Quaternion.identity);
            newObject.transform.forward = forward;
            var projectile = newObject.GetComponent<ProjectileBase>();
            projectile.Init((ProjectileType)projectileType, uniqueId, playerId, damage, speed, fireTargetUserId);
            Projectiles.Add(uniqueId, projectile);

            // A target id above zero marks an aimed rocket; the alarm starts only when that id is
            // the local user.
            if (fireTargetUserId > 0)
            {
                AutoTargetRocketSendToUser(fireTargetUserId, uniqueId);
            }
        }
    }

    private static void AutoTargetRocketSendToUser(int userId, int projectileId)
    {
        if (PlayerFactory.Instance.UserId == userId)
        {
            SentToMeProjectiles.Add(projectileId);
            AudioManager.StartPlayLoop(AudioEvent.UnderAttack);
            GuiManager.Instance.ShowRocketAlarm(true);
        }
    }

    /// <summary>
    /// Snaps the explosion to the target helicopter when within 50 units. Example: 30 units away
    /// moves it onto the helicopter; 60 keeps the original point.
    /// </summary>
    private static void CorrectExplosionPosition(int projectileId, ref Vector3 position)
    {
        ProjectileBase projectile;
        if (Projectiles.TryGetValue(projectileId, out projectile))
        {
            var helicopter = PlayerFactory.GetHelicopter(projectile.TargetUserId);
            if (helicopter != null && Vector3.Distance(position, helicopter.Transform.position) <= 50)
            {
                position = helicopter.Transform.position;
            }
        }
    }

    private static int GenerateUniqueId()
    {
        // Unity's integer Random.Range excludes the upper bound, so ids run from 1 to
        // Int32.MaxValue - 1 and are never 0.
        return Random.Range(1, Int32.MaxValue);
    }

    /// <summary>
    /// An unlisted type throws NotSupportedException; auto-aiming rockets use the simple prefab on
    /// builds that are not HD-capable.
    /// </summary>
    private static Object GetOriginal(ProjectileType type)
    {
        Object original;

        switch (type)
        {
            case ProjectileType.Rocket:
                original = GameContent.Instance.Rocket;
                break;
            case ProjectileType.Bullet:
                original = GameContent.Instance.Bullet;
                break;
            case ProjectileType.RocketWithAutoAiming:
                original = Version.IsHdCapable ? GameContent.Instance.AutoAimingRocket : GameContent.Instance.AutoAimingRocketSimple;
                break;
            default:
                throw new NotSupportedException(string.Format("Projectile type '{0}' not supported.", type));
        }

        return original;
    }

    private bool IsWater(Collider collisionCollider)
    {
        return collisionCollider != null && collisionCollider.name.Equals("water", StringComparison.InvariantCultureIgnoreCase);
    }

    private void ShowHelicopterExplosion(GameObject explosion, Vector3 position, int userId = -1)
    {
        var rotation = Quaternion.identity;
        if (userId > 0)
        {
            // For a positive userId, the explosion is pitched by userId degrees about X, e.g. user
            // 45 gives 45 degrees; otherwise it keeps identity rotation.
            rotation.eulerAngles = new Vector3(userId, 0, 0);
        }

        Instantiate(explosion, position, rotation);
        AudioManager.Play(AudioEvent.ExplosionHelicopter, position);
    }
}
