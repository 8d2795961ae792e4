/*
 * Event data carrying the projectile type of a hit, fixed at construction through a private
 * setter.
 */
using System;
using Irrelevant.Assets.Scripts.World.Projectile;


public class HitEventArgs : EventArgs
{
    public HitEventArgs(ProjectileType projectileType)
    {
        ProjectileType = projectileType;

    }

    public ProjectileType ProjectileType { get; private set; }
}
