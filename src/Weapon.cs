/*
 * Base projectile component that stores damage and the owning player object, both set through
 * init.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    protected float damage;
    protected PlayerGameObject owner;
    protected int team;

    public PlayerGameObject getOwner()
    {
        return owner;
    }

	public void init(PlayerGameObject owner, float damage) {
        this.owner = owner;
        this.damage = damage;
    }
}
