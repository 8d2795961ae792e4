/*
 * Draws a software mouse cursor on PC builds. While ShowCursor is set it unlocks the system cursor
 * and draws a texture at the mouse position. Otherwise it locks the system cursor. The texture is
 * loaded from Resources on first use and then kept.
 */
using UnityEngine;

namespace Assets.Scripts.GuiMenu
{
    public class GuiMenuCursor
    {
        private static Texture cursorTexture;

        public static bool ShowCursor { get; set; }

        private static Texture CursorTexture
        {
            get
            {
                if (cursorTexture == null)
                {
                    cursorTexture = (Texture)UnityEngine.Resources.Load("GUI/Textures/Menu3/MenuCursor");
                }
                return cursorTexture;
            }
        }

        public static void OnGui()
        {
            if (Version.IsPc)
            {
                if (ShowCursor)
                {
                    if (Screen.lockCursor) Screen.lockCursor = false;
                    Vector3 mousePosition = Input.mousePosition;
                    // Input.mousePosition counts y up from the bottom and GUI counts down from the
                    // top, so y is flipped. At mouse y 100 on a 720-high screen the texture is
                    // drawn at top 620.
                    GUI.DrawTexture(new Rect(mousePosition.x, Screen.height - mousePosition.y, CursorTexture.width, CursorTexture.height), CursorTexture);
                }
                else
                {
                    if (!Screen.lockCursor) Screen.lockCursor = true;
                }
            }
        }
    }
}
