/*
 * A barrel that explodes when its single hit point is used up by Hit, or when it collides with
 * something on layer 12, 11 or 8, and records which player gets the credit. Explode raises
 * Exploded, launches the rigidbody upward with an explosion impulse and turns on the particle
 * emitter. Start puts the rigidbody to sleep and disables the component until Explode re-enables
 * it. After exploding, FixedUpdate pulls the barrel down once its climb slows and stops emission
 * when the timeout runs out. A later layer-8 hit can explode it again, and a layer-4 hit hides it
 * and destroys it two seconds later.
 */
using UnityEngine;


[RequireComponent(typeof(Rigidbody))]
public class Barrel : UnityBehaviour
{
    /// <summary>
    /// The second argument is HitOwner at the moment Explode raises the event.
    /// </summary>
    public delegate void ExplosionEvent(Barrel b, int hitPlayerId);
    public event ExplosionEvent Exploded;

    public GameObject explosionPrefab;
    private Rigidbody barrelRigidbody;

    private bool isExploded = false;
    /// <summary>
    /// Player credited with the explosion: the damaging player in Hit, or the id taken from the
    /// explosion, barrel or helicopter that collided with this one.
    /// </summary>
    private int hitOwner;

    public int HitOwner
    {
        get { return hitOwner; }
        set { hitOwner = value;}
    }
    public bool destroyAfterExplode = true;


    // hp
    private int hitPoints = 1;
    /// <summary>
    /// Starts at 1, so any hit with damage of 1 or more explodes the barrel at once; a damage of 0
    /// leaves it intact.
    /// </summary>
    private int HitPoints
    {
        get { return hitPoints; }
        set { hitPoints = value; }
    }

	public int Id { get; set; }
    
    /// <summary>
    /// Seconds of particle emission left after an explosion; Explode resets it and FixedUpdate
    /// counts it down.
    /// </summary>
    private float timeOut = 3.0f;

    public void Hit(int playerId, int damage)
    {
        // An already exploded barrel ignores further hits.
        if (HitPoints <= 0 || isExploded)
        {
            return;
        }
        // Example: 1 hit point minus 2 damage gives -1, so the barrel explodes with playerId as
        // owner.
        HitPoints -= damage;
        if (HitPoints <= 0)
        {
            hitOwner = playerId;
            Explode();
        }
    }

    protected override void OnCollisionEnter(Collision collision)
    {
        int layer = (int)collision.collider.gameObject.layer;

        // An exploded barrel that hits layer 8 explodes again, raising Exploded once more, but
        // only on the server or when not connected.
        if (isExploded)
        {
            if (layer == 8)
            {
                if (Network.peerType == NetworkPeerType.Server || Network.peerType == NetworkPeerType.Disconnected)
                {
                    Explode();
                }
            }
            else if (layer == 4)
            {
                // Hitting layer 4 stops emission, hides the barrel and destroys it after two
                // seconds.
                particleEmitter.emit = false;
                renderer.enabled = false;
                rigidbody.Sleep();
                Object.Destroy(this.gameObject, 2.0f);
            }
            return;
        }

        // An intact barrel explodes only on layers 12, 11 and 8; any other layer is ignored.
        if (layer == 12)
        {
            Explosion expl = collision.collider.gameObject.GetComponent<Explosion>();
            if (expl != null)
            {
                hitOwner = expl.PlayerId;
            }
            Explode();
        }
        else if (layer == 11)
        {
            Barrel oth = collision.collider.gameObject.GetComponent<Barrel>();
            if (oth != null)
            {
                hitOwner = oth.HitOwner;
            }
            Explode();
        }
        else if (layer == 8)
        {
            // Climbs exactly three parents from the collider to find the Helicopter; if any level
            // is missing, the barrel still explodes with the previous owner.
            Transform t = collision.collider.gameObject.transform.parent;
            if (t != null)
            {
                Transform t1 = t.parent;
                if (t1 != null)
                {
                    Transform t2 = t1.parent;
                    if (t2 != null)
                    {
                        Helicopter h_oth = t2.gameObject.GetComponent<Helicopter>();
                        if (h_oth != null)
                        {
                            HitOwner = h_oth.UserId;
                        }
                    }
                }
            }
            Explode();
        }
    }
        
    protected override void Start()
    {
        name = "Barrel";
        // Layer 11 is the layer checked above for barrel collisions, so one barrel hitting another
        // passes on its HitOwner and sets off the chain.
        gameObject.layer = 11;
        
        barrelRigidbody = collider.rigidbody;
        barrelRigidbody.Sleep();

        enabled = false;
    }
    

    void Explode()
    {
        isExploded = true;

        if (Exploded != null)
        {
            Exploded(this, HitOwner);
        }

        enabled = true;

        barrelRigidbody.mass = 1.5f;
        barrelRigidbody.useGravity = true;
        barrelRigidbody.detectCollisions = true;
        // Keeps horizontal velocity but sets the vertical speed to 20 before the impulse is added.
        barrelRigidbody.velocity = new Vector3(barrelRigidbody.velocity.x, 20.0f, barrelRigidbody.velocity.z);
        barrelRigidbody.AddExplosionForce(100.0f, barrelRigidbody.worldCenterOfMass, 100.0f, 5.0f, ForceMode.Impulse);
        barrelRigidbody.drag = 2.0f;


        timeOut = 3.0f;

        particleEmitter.emit = true;
        particleEmitter.maxEmission = 10.0f;
        particleEmitter.minEmission = 5.0f;
        particleEmitter.minSize = 10.0f;
        particleEmitter.maxSize = 15.0f;						
    }

    protected override void FixedUpdate()
    {
        if (!isExploded)
        {
            return;
        }
        float y = barrelRigidbody.velocity.y;
        // Once the barrel is still rising but slower than 18, drag is removed and a 120 downward
        // impulse is added each physics step, so it drops quickly.
        if (y < 18.0f && y > 0.0f)
        {
            barrelRigidbody.drag = 0.0f;
            barrelRigidbody.AddForce(0.0f, -120.0f, 0.0f, ForceMode.Impulse);
        }

        // Example: with 3.0 seconds left, emission stops on the first step after about three
        // seconds of frame time have passed.
        timeOut -= Time.deltaTime;

        if (timeOut < 0.0f)
        {
            particleEmitter.emit = false;
        }
    }
}
