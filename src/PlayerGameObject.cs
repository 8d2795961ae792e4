/*
 * Base component that holds a game object's health, team, and bullet and rocket settings. Three
 * separate init calls fill these in.
 */
using UnityEngine;

public class PlayerGameObject : MonoBehaviour
{
    public float health;
    protected int countBullet;
    protected int countBulletMax;
    protected int countRocket;
    protected int countRocketMax;
    protected float damageBullet;
    protected float damageRocket;
    protected float healthMax;
    protected int team;

    public int getTeam()
    {
        return team;
    }

    public void init(float health, float healthMax, int team)
    {
        this.health = health;
        this.healthMax = healthMax;
        this.team = team;
    }

    public void initBullet(float damageBullet, int countBullet, int countBulletMax)
    {
        this.damageBullet = damageBullet;
        this.countBullet = countBullet;
        this.countBulletMax = countBulletMax;
    }

    public void initRocket(float damageRocket, int countRocket, int countRocketMax)
    {
        this.damageRocket = damageRocket;
        this.countRocket = countRocket;
        this.countRocketMax = countRocketMax;
    }

    /// <summary>
    /// Subtracts damage with no lower clamp and destroys the game object at 0 or below, so health
    /// 10 with damage 12 leaves -2. This base version does not use the owner argument; overrides
    /// receive it.
    /// </summary>
    public virtual void makeDamage( float damage, PlayerGameObject owner )
    {
        health -= damage;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
