/*
 * Widens a bullet's smoke trail with its distance from the main camera, each physics step, after
 * the base projectile update.
 */
using UnityEngine;

public class Bullet : ClientProjectileBase
{
    private TrailRenderer smokeRenderer;

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        try
        {
            float distance = Vector3.Distance(CameraTransform.position, Transform.position);
            // Width runs from 1 to 3.5: at 100 units it is 1 + 0.5 × 2.5 = 2.25, and at 200 units
            // or more it is 3.5.
            smokeRenderer.startWidth = 1.0f + (Mathf.Clamp01(distance/200)*2.5f);
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }

    protected override void Start()
    {
        base.Start();
        smokeRenderer = GetComponent<TrailRenderer>();
    }
}
