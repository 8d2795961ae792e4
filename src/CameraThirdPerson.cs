/*
 * Makes the camera a child of the helicopter's camera anchor, 3.5 up and 22 back in local space
 * with no rotation, so it follows the anchor, then registers it with the model.
 */
using UnityEngine;

public class CameraThirdPerson : UnityBehaviour
{
    private const float Distance = 22;
    private const float Height = 3.5f;

    private Transform target;

    public void Init(Helicopter helicopter)
    {
        target = helicopter.Model.CameraObjectTransform;

        Transform.parent = target;
        Transform.localPosition = new Vector3(0, Height, -Distance);
        Transform.localRotation = Quaternion.identity;

        helicopter.Model.SetCameraTransform(Transform);
    }
}
