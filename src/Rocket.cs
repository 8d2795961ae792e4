/*
 * A rocket whose smoke trail widens with camera distance. Each physics step sets the start width
 * from 0.7 at the camera up to 1.75 at 250 units or more, with the end width at 60% of it;
 * exceptions are logged and skipped.
 */
using UnityEngine;

public class Rocket : ClientProjectileBase 
{
    TrailRenderer smokeRenderer;

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        try
        {
            float distanceToCamera = Vector3.Distance(CameraTransform.position, Transform.position);

            // Example: at 125 units the start width is 0.7 + 0.5 × 1.05 = 1.225, and the end width
            // is 0.735.
            smokeRenderer.startWidth = 0.7f + Mathf.Clamp01(distanceToCamera / 250.0f) * (1.75f - 0.7f);
            smokeRenderer.endWidth = smokeRenderer.startWidth * 0.6f;
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    protected override void Start() 
    {
        base.Start();
        smokeRenderer = Transform.FindChild("smoke").GetComponent<TrailRenderer>();
    }
}
