/*
 * On PC builds, shows a splash image for three seconds, keeping the loader alive across scene
 * loads, then destroys itself. CanLoadGame turns true when the loader is destroyed, which happens
 * at once on other platforms.
 */
using UnityEngine;

public class PcLoader : UnityBehaviour
{
    private static GUITexture imageTexture;

    private bool needToDestroyLoader;

    private float splashImageTimer = 3;

    public static bool CanLoadGame { get; private set; }

    protected override void Awake()
    {
        if (Version.IsPc)
        {
            DontDestroyOnLoad(this);
            imageTexture = Transform.FindChild("image").GetComponent<GUITexture>();
            imageTexture.pixelInset = new Rect(Screen.width / 2f, Screen.height / 2f, 0, 0);
        }
        else
        {
            DestroyLoader();
        }
    }

    protected override void Update()
    {
        if (imageTexture.enabled)
        {
            // The countdown runs only while the image is enabled.
            splashImageTimer -= Time.deltaTime;

            if (splashImageTimer < 0)
            {
                imageTexture.enabled = false;
                DestroyLoader();
            }
        }
    }

    private void DestroyLoader()
    {
        CanLoadGame = true;
        DestroyObject(gameObject);
    }
}
