/*
 * Base for pickups that a helicopter collects by flying into their trigger. A collider named
 * "body", in any case, is traced three parents up to a Helicopter, and OnHelicopterEnter then
 * raises PickedUp and destroys the pickup; subclasses add effects before calling the base. Start
 * removes other pickups within 10 units and finds the "active" and "side" children. Update spins
 * and bobs "active".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class BonusObjectBase : UnityBehaviour
{
    protected float animationTime;
    protected Transform bonusObjectBody;
    protected Transform bonusObjectSide;
    private bool discarded;

    public event EventHandler PickedUp;

    public Vector3 Position
    {
        get { return Transform.position; }
    }

    protected virtual void OnHelicopterEnter(Helicopter helicopter)
    {
        InvokePickedUp(new EventArgs());
        Destroy(gameObject);
    }

    protected override void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.name.Equals("body", StringComparison.CurrentCultureIgnoreCase))
        {
            // The body collider must sit exactly three levels under the Helicopter component.
            var helicopter = c.transform.parent.parent.parent.GetComponent<Helicopter>();
            if (helicopter != null)
            {
                OnHelicopterEnter(helicopter);
            }
        }
    }

    protected override void Start()
    {
        var objects = FindObjectsOfType(typeof(BonusObjectBase));
        ClearNearestDuplicates(objects);

        bonusObjectBody = Transform.FindChild("active");
        bonusObjectSide = Transform.FindChild("side");
    }

    protected override void Update()
    {
        // The phase grows by 3 per second and wraps at 2π·50, about 314.16, a whole number of sine
        // periods, so the 0.05-unit bob has no jump.
        animationTime += Time.deltaTime * 3;
        if (animationTime > 2*Mathf.PI*50)
        {
            animationTime -= 2*Mathf.PI*50;
        }

        bonusObjectBody.Rotate(Vector3.up, 60*Time.deltaTime, Space.World);
        bonusObjectBody.localPosition = new Vector3(0, 0.05f*Mathf.Sin(animationTime), 0);
    }

    private void ClearNearestDuplicates(IEnumerable<UnityEngine.Object> objects)
    {
        foreach (BonusObjectBase bonusObject in objects)
        {
            // Example: two pickups 6 apart; the first to Start marks and destroys the other. The
            // flags stop a marked pickup from removing others and keep it from being marked twice,
            // since Destroy takes effect later.
            if (bonusObject != this && !discarded && !bonusObject.discarded && Vector3.Distance(Transform.position, bonusObject.Transform.position) < 10)
            {
                bonusObject.discarded = true;
                Destroy(bonusObject.gameObject);
            }
        }
    }

    private void InvokePickedUp(EventArgs e)
    {
        // The handler is copied first so the null check and the call see the same delegate.
        var handler = PickedUp;
        if (handler != null) handler(this, e);
    }
}
