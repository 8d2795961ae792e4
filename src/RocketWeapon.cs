/*
 * Rocket projectile that destroys itself after 10 seconds and, each frame, casts a ray along its
 * last movement to detect an impact. On a hit it spawns an effect, hides its smoke, fire and body,
 * and stops. It then damages a bot or player helicopter component on the object hit, using the
 * damage and owner set through Weapon.init.
 */
using UnityEngine;

public class RocketWeapon : Weapon
{
    private Vector3 PrevPosition;
    private float lifeTime;

    void Start()
    {
        lifeTime = 0;
        PrevPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        lifeTime += Time.deltaTime;
        if (lifeTime > 10f)
        {
            Destroy(gameObject);
        }

        // On the first frame the heading is zero, so the raycast has no direction to test.
        if (PrevPosition == Vector3.zero)
        {
            PrevPosition = transform.position;
        }

        Vector3 heading = transform.position - PrevPosition;
        Ray ray = new Ray(transform.position, heading);
        RaycastHit hit;
        // The ray is twice as long as last frame's travel, so a rocket that moved 5 units checks
        // 10 units ahead.
        if (Physics.Raycast(ray, out hit, heading.magnitude * 2))
        {
            GameObject effObj = (GameObject)Instantiate(Resources.Load("Prefabs/eff rocket_kill"));
            effObj.transform.position = hit.point;
            transform.FindChild("smoke").particleEmitter.emit = false;
            transform.FindChild("fire").renderer.enabled = false;
            transform.FindChild("rocket").renderer.enabled = false;
            rigidbody.velocity = Vector3.zero;
            
            // Checks the bot component first, then the player control; an object with neither
            // takes no damage.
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
            
        }

        PrevPosition = transform.position;

    }
}
