/*
 * Marks isTouch for one frame when the mouse button or any touch hits the GUITexture.
 */
using UnityEngine;


public class GameButton : MonoBehaviour
{
    public bool isTouch;
    private GUITexture gui;
    void Start()
    {
        isTouch = false;
        gui = GetComponent(typeof(GUITexture)) as GUITexture;
    }

    void Update()
    {
        // Cleared first each frame, so isTouch only reflects the present frame.
        isTouch = false;
        if (Input.GetMouseButton(0))
        {
            if (gui.HitTest(Input.mousePosition))
            {
                isTouch = true;
            }
        }

        int i = 0;
        int fingerCount = Input.touchCount;
        while (i < fingerCount)
        {
            var touch = Input.GetTouch(i);
            if (gui.HitTest(touch.position))
            {
                isTouch = true;
            }
            i++;
        }
    }
}
