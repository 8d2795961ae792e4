/*
 * Starts the walk animation, then each frame moves forward 3 units per second while yawing 3
 * degrees per second, so the figure walks a wide circle.
 */
using UnityEngine;

public class HumanControl : UnityBehaviour
{
    #region Methods

    protected override void Start()
    {
        Animation.CrossFade("walk");
    }

    protected override void Update()
    {
        Transform.Translate(Vector3.forward*3f*Time.deltaTime);
        Transform.Rotate(Vector3.up*3f*Time.deltaTime);
    }

    #endregion
}
