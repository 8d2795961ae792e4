/*
 * Scrolls the water material's main texture and lightmap in opposite directions at speedX and
 * speedY units per second. renderer.material gives this renderer its own material instance.
 */
using UnityEngine;

public class WaterAnimation : MonoBehaviour {

    public float speedX = 0.02f;
	public float speedY = 0.02f;
    public Vector2 offset1;
    public Vector2 offset2;
    private Material material;

	void Start ()
	{
        // Offsets set in the inspector are discarded, so scrolling starts from zero.
        offset1 = Vector2.zero;
        offset2 = Vector2.zero;
		material = renderer.material;
    }

    void Update() 
	{
        offset1.x += Time.deltaTime * speedX;
        offset1.y += Time.deltaTime * speedY;

        offset2.x -= Time.deltaTime * speedX;
        offset2.y -= Time.deltaTime * speedY;

        material.SetTextureOffset("_MainTex", offset1);
        material.SetTextureOffset("_LightMap", offset2);        
    }
}
