/*
 * Cheaper water reflection: Start bakes a 256-pixel cubemap from the main camera once and assigns
 * it to the material. After that, each frame passes the current time to the material.
 */
using UnityEngine;

public class WaterLowerDetailReflectCubemap : UnityBehaviour
{

    Material waterMaterial;

    void Start()
    {
        Init();
    }

    void Init()
    {
        if (waterMaterial == null)
        {
            waterMaterial = gameObject.renderer.material;
            Cubemap mySky = null;

            mySky = new Cubemap(256, TextureFormat.ARGB32, true);

			// The mask is saved so it can be restored after the bake; with mask 0, no objects are
			// drawn into the cubemap.
			int bk=Camera.main.cullingMask;
            //与水面相关的所有Layer都取消显示
            Camera.main.cullingMask = 0;
            Camera.mainCamera.RenderToCubemap(mySky);
            mySky.anisoLevel = 6;
			Camera.main.cullingMask=bk;
            
            waterMaterial.SetTexture("_ReflectionRenderTexture", mySky);
        }
    }

    void Update()
    {
        if (waterMaterial != null)
        {
            waterMaterial.SetFloat("_TimeX", Time.time);
        }
    }


}
