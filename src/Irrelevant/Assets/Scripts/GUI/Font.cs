/*
 * Picks one of three font resource paths from the screen's larger dimension, so text size follows
 * the device. Up to 480 pixels uses the first path, below 1024 the second, and anything larger the
 * third. On an 800×480 screen, Gost24 returns "GUI/Fonts/Gost18".
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI
{
    public class Font
    {
        public static string Gost16
        {
            get { return SwitchFonts("GUI/Fonts/Gost8", "GUI/Fonts/Gost12", "GUI/Fonts/Gost16"); }
        }

        public static string Gost24
        {
            get { return SwitchFonts("GUI/Fonts/Gost12", "GUI/Fonts/Gost18", "GUI/Fonts/Gost24"); }
        }

        public static string Gost36
        {
            get { return SwitchFonts("GUI/Fonts/Gost18", "GUI/Fonts/Gost30", "GUI/Fonts/Gost36"); }
        }

        public static string Gost48
        {
            get { return SwitchFonts("GUI/Fonts/Gost24", "GUI/Fonts/Gost36", "GUI/Fonts/Gost48"); }
        }

        private static string SwitchFonts(string path1, string path2, string path3)
        {
            float max = Mathf.Max(Screen.width, Screen.height);
            if (max <= 480)
            {
                return path1;
            }
            else if (max < 1024)
            {   
                return path2;
            }
            else
            {
                return path3;
            }
        }
    }
}
