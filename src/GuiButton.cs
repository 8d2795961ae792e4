using UnityEngine;

/// <summary>
/// HUD button: pressed while the mouse button or a touch is held on its texture.
/// </summary>
public class GuiButton : GuiElementBase
{
    public bool IsPressed
    {
        get
        {
            if (!Visible)
            {
                return false;
            }

            if (Input.GetMouseButton(0) && MainTexture.HitTest(Input.mousePosition))
            {
                return true;
            }

            for (int i = 0; i < Input.touchCount; i++)
            {
                if (MainTexture.HitTest(Input.GetTouch(i).position))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
