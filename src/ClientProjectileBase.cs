/*
 * Replaces the base physics step for client projectiles by raycasting over the segment travelled
 * since the last frame. A hit that is not a trigger shows the impact explosion. Only the owner, or
 * a game with no connection, also runs HitManager.CheckHits. Without a hit, a projectile outside
 * the world is removed. base.UpdatePhysics is not called, so the base lifetime and 22.5 s removal
 * do not apply here.
 */
using Assets.Scripts.Utils.HitUtils;
using UnityEngine;

public abstract class ClientProjectileBase : ProjectileBase
{
    protected override void UpdatePhysics()
    {
        Vector3 heading = Transform.position - PrevPosition;
        var ray = new Ray(PrevPosition, heading);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, heading.magnitude))
        {
            if (PlayerFactory.Instance.UserId == PlayerId || !PlayerFactory.IsConnected)
            {
                HitManager.CheckHits(this, hit);
                if (!hit.collider.isTrigger)
                {
                    ShowExplosion(hit.collider, Id, hit.point);
                }
            }
            else
            {
                if (!hit.collider.isTrigger)
                {
                    ShowExplosion(hit.collider, Id, hit.point);
                }
            }
        }
        else
        {
            if (GameContent.OutWorld(Transform.position))
            {
                ProjectileFactory.Instance.RemoveProjectile(Id);
            }
        }
        PrevPosition = Transform.position;
    }
}
