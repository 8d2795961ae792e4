/*
 * A ring that counts only when a helicopter body flies through it. Entering records the body
 * position without a pickup. On exit, the angles of the entry and exit positions from the ring's
 * forward axis are compared, and crossing from one side to the other in either direction runs the
 * base pickup, which raises PickedUp and destroys the ring. Update replaces the base bob with a
 * spin that starts fast and settles.
 */
using Assets.Scripts.Localization;
using UnityEngine;

public class RingBonusObject : BonusObjectBase
{
    private Vector3 enterPosition;
    private float startTimer;

    protected override void OnHelicopterEnter(Helicopter helicopter)
    {         
        // One stored entry point, overwritten by whichever helicopter entered last.
        enterPosition = helicopter.Model.Body.position;
    }

    protected override void OnTriggerExit(Collider c)
    {
        if (c.gameObject.name.Equals("body", System.StringComparison.CurrentCultureIgnoreCase))
        {
            var helicopter = c.transform.parent.parent.parent.GetComponent<Helicopter>();
            if (helicopter != null)
            {
                var exitPosition = helicopter.Model.Body.position;

                var angleEnter = Vector3.Angle(enterPosition - this.Transform.position, Transform.forward);
                var angleExit = Vector3.Angle(exitPosition - Transform.position, Transform.forward);

                // Entry below 75° and exit above 105°, or the reverse, means a full pass. Example:
                // entering at 30° and leaving at 150° counts; entering at 30° and leaving at 60°
                // backs out on the same side and does not.
                if (angleEnter < 75 && angleExit > 105 || angleEnter > 105 && angleExit < 75)
                {
                    if (helicopter.IsMine)
                    {
                        AudioManager.Play(AudioEvent.Ring, 1, 1f);
                    }

                    base.OnHelicopterEnter(helicopter);
                }
            }
        }
    } 

    protected override void Start()
    {
        base.Start();
        startTimer = 1f;
    }

    protected override void Update()
    {
        if (startTimer > 0)
        {
            startTimer -= Time.deltaTime;
        }
        // Spins at 120 + startTimer·600 degrees per second: 720°/s at start, easing to about
        // 120°/s after one second.
        bonusObjectBody.Rotate(Vector3.forward, (120 + startTimer*600) * Time.deltaTime, Space.Self);
    }
}
