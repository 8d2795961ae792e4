/*
 * Hit points for a ground vehicle; values below 0 become 0. Hit destroys it, with an explosion,
 * when exactly 0 is reached. Example: 5 points hit for 8 gives -3, clamped to 0, so it is
 * destroyed.
 */
using UnityEngine;
public class Vehicle : UnityBehaviour
{
    private int hitPoints;

    [HideInInspector]
    public int HitPoints
    {
        get { return hitPoints; }
        set
        {
            if (hitPoints != value)
            {
                hitPoints = value;
                if (hitPoints < 0)
                {
                    hitPoints = 0;
                }
            }
        }
    }

    public void Hit(int damage)
    {
        HitPoints -= damage;
        
        if (HitPoints == 0)
        {
            Destroy(gameObject);
            ProjectileFactory.ShowExplosion(Transform.position);
        }
    }
}
