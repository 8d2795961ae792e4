/*
 * Renders a mirrored view for water reflection. Init creates a second camera that draws into a
 * screen-sized render texture and copies the main camera's far plane, field of view and skybox.
 * Each Update places that camera mirrored below the water plane and gives the texture to the water
 * material, and LateUpdate calls Render on it.
 */
using UnityEngine;

public class WaterHightDetailRenderTexture : UnityBehaviour
{
    GameObject waterCameraObject;

    Camera waterCamera;

    RenderTexture rt;

    Material waterMaterial;

    Transform waterCameraTrans;

    Transform mainCameraTrans;

    Transform thisTrans;

    Vector3 rotation;

    void Start()
    {
        Init();
    }

    void Init()
    {
        thisTrans = gameObject.transform;
        waterMaterial = gameObject.renderer.material;

        if (waterCameraObject == null)
        {
            waterCameraObject = new GameObject("RenderToTextureWaterCamera");
            waterCameraTrans=waterCameraObject.transform;
            mainCameraTrans = Camera.mainCamera.transform;

            waterCamera = waterCameraObject.AddComponent<Camera>();
            
            // The texture is sized from the screen once, in Init, with a 24-bit depth buffer.
            rt = new RenderTexture(Screen.width, Screen.height, 24);
            waterCamera.targetTexture = rt;


            waterCamera.far = Camera.mainCamera.far;
            waterCamera.fieldOfView = Camera.mainCamera.fieldOfView;

            // Draws every layer except layer 2 into the reflection.
            waterCamera.cullingMask = ~(1 << 2);
            waterCamera.clearFlags = CameraClearFlags.Skybox;


            Skybox mySky = Camera.mainCamera.GetComponent<Skybox>();
            Skybox mySkyCopy = waterCameraObject.AddComponent<Skybox>();
            mySkyCopy.material = mySky.material;
        }
    }

    void LateUpdate()
    {
        waterCamera.Render();
    }

    void Update()
    {
        if (waterCameraObject != null)
        {
            waterMaterial.SetTexture("_ReflectionRenderTexture", rt);
        }

        rotation = mainCameraTrans.rotation.eulerAngles;
        // Negating pitch and roll flips the orientation vertically, while yaw is kept.
        rotation.x = -rotation.x;
        rotation.z = -rotation.z;
        
        // Mirrors the camera height about the water plane: with water at y = 10 and the camera at
        // y = 25, the reflection camera goes to y = -5.
        waterCameraTrans.position = new Vector3(mainCameraTrans.position.x, thisTrans.position.y - (mainCameraTrans.position.y - thisTrans.position.y), mainCameraTrans.position.z);
        waterCameraTrans.forward = Vector3.Reflect(mainCameraTrans.forward, Vector3.up);

        waterCameraTrans.rotation = Quaternion.Euler(rotation);
        
    }


}
