/*
 * A bullet that destroys itself after 1.5 seconds. Each frame it casts a ray along its movement
 * since the last frame, reaching twice that distance. On a hit it spawns an impact effect, damages
 * a bot or player helicopter control found on the hit object, and destroys itself.
 */
using UnityEngine;

public class BulletWeapon : Weapon
{
    private const float bulletLifetime = 1.5f; // in seconds

    private Vector3 PrevPosition;
    private float lifeTime;

    private void Start()
    {
        lifeTime = 0.0f;
        PrevPosition = Vector3.zero;
    }


    private void Update()
    {
        lifeTime += Time.deltaTime;

        if (lifeTime > bulletLifetime)
        {
            Destroy(this.gameObject);
        }

        // Vector3.zero marks "no previous position", so the first frame uses the current position
        // and the movement is zero.
        if (PrevPosition == Vector3.zero)
        {
            PrevPosition = transform.position;
        }

        Vector3 movement = transform.position - PrevPosition;
        Ray ray = new Ray(transform.position, movement);
        RaycastHit hit;

        // Example: a move of 3 units casts a ray 6 units long.
        if (Physics.Raycast(ray, out hit, movement.magnitude * 2))
        {
            GameObject g = (GameObject)Instantiate(Resources.Load("Prefabs/eff bullet_kill"));
            g.transform.position = hit.point;

            // The bot control is checked first; the player control only if no bot component is
            // found.
            PlayerGameObject pgo = hit.transform.gameObject.GetComponent<HelicopterControlBot>();
            if (pgo != null)
            {
                pgo.makeDamage(damage, owner);
            }
            else
            {
                pgo = hit.transform.gameObject.GetComponent<HelicopterControl>();
                if (pgo != null)
                {
                    pgo.makeDamage(damage, owner);
                }
            }

            Destroy(this.gameObject);
        }

        PrevPosition = transform.position;
    }
}
