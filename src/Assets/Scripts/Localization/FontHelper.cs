/*
 * Picks one of the GUI fonts held by CommonGameObject.Instance from a requested nominal size and
 * the device's SizeMultiplier, and installs it as the default font of the active GUI skin.
 * SetFontSize chooses one of four multiplier bands and one of seven sizes, then hands the font, a
 * numeric size and the nominal size to SetFont. SetFont is the only writer of the two cached
 * fields, which the read-only properties expose. Until SetFontSize first runs, the properties
 * return the field initializers.
 */
using Assets.Scripts.Localization;
using UnityEngine;

namespace Assets.Scripts.Localization
{
    public static class FontHelper
    {
        /// <summary>
        /// Numeric size recorded for the installed font; on devices with SizeMultiplier up to 0.9
        /// it is smaller than the nominal size, e.g. Pt24 at a multiplier of 0.7 records 12.
        /// </summary>
        private static int currentFontSizeInPt = 18;
        /// <summary>
        /// Nominal size last requested, kept so callers can compare or restore it independently of
        /// the device scaling.
        /// </summary>
        private static FontSize currentFontSize = FontSize.Pt24;

        public static int CurrentFontSizeInPt
        {
            get
            {
                return currentFontSizeInPt;
            }
        }

        public static FontSize CurrentFontSize
        {
            get
            {
                return currentFontSize;
            }
        }

        /// <summary>
        /// The bands are SizeMultiplier &lt;= 0.7, then (0.7, 0.9], then (0.9, 1.2], then above
        /// 1.2. A FontSize value outside the seven listed cases matches no case, so the skin font
        /// and both cached values stay unchanged.
        /// </summary>
        public static void SetFontSize(FontSize fontSize)
        {
            CommonGameObject common = CommonGameObject.Instance;
            // Smallest devices get fonts at half the nominal size, e.g. Pt48 installs FontGost24
            // and records 24.
            if (DeviceMultipliers.SizeMultiplier <= 0.7f)
            {
                switch (fontSize)
                {
                    case FontSize.Pt18:
                        SetFont(common.FontGost8, 8, FontSize.Pt18);
                        break;
                    case FontSize.Pt24:
                        SetFont(common.FontGost12, 12, FontSize.Pt24);
                        break;
                    case FontSize.Pt30:
                        SetFont(common.FontGost15, 15, FontSize.Pt30);
                        break;
                    case FontSize.Pt36:
                        SetFont(common.FontGost18, 18, FontSize.Pt36);
                        break;
                    case FontSize.Pt40:
                        SetFont(common.FontGost20, 20, FontSize.Pt40);
                        break;
                    case FontSize.Pt48:
                        SetFont(common.FontGost24, 24, FontSize.Pt48);
                        break;
                    case FontSize.Pt72:
                        SetFont(common.FontGost36, 36, FontSize.Pt72);
                        break;
                }
            }
            else if (DeviceMultipliers.SizeMultiplier <= 0.9f)
            {
                // Fonts here are roughly 0.8 of nominal; Pt36 and Pt40 both map to FontGost30 and
                // record 30.
                switch (fontSize)
                {
                    case FontSize.Pt18:
                        SetFont(common.FontGost15, 15, FontSize.Pt18);
                        break;
                    case FontSize.Pt24:
                        SetFont(common.FontGost20, 20, FontSize.Pt24);
                        break;
                    case FontSize.Pt30:
                        SetFont(common.FontGost24, 24, FontSize.Pt30);
                        break;
                    case FontSize.Pt36:
                        SetFont(common.FontGost30, 30, FontSize.Pt36);
                        break;
                    case FontSize.Pt40:
                        SetFont(common.FontGost30, 30, FontSize.Pt40);
                        break;
                    case FontSize.Pt48:
                        SetFont(common.FontGost40, 40, FontSize.Pt48);
                        break;
                    case FontSize.Pt72:
                        SetFont(common.FontGost58, 58, FontSize.Pt72);
                        break;
                }
            }
            else if (DeviceMultipliers.SizeMultiplier <= 1.2f)
            {
                // In this band the installed font and the recorded number equal the nominal size.
                switch (fontSize)
                {
                    case FontSize.Pt18:
                        SetFont(common.FontGost18, 18, FontSize.Pt18);
                        break;
                    case FontSize.Pt24:
                        SetFont(common.FontGost24, 24, FontSize.Pt24);
                        break;
                    case FontSize.Pt30:
                        SetFont(common.FontGost30, 30, FontSize.Pt30);
                        break;
                    case FontSize.Pt36:
                        SetFont(common.FontGost36, 36, FontSize.Pt36);
                        break;
                    case FontSize.Pt40:
                        SetFont(common.FontGost40, 40, FontSize.Pt40);
                        break;
                    case FontSize.Pt48:
                        SetFont(common.FontGost48, 48, FontSize.Pt48);
                        break;
                    case FontSize.Pt72:
                        SetFont(common.FontGost72, 72, FontSize.Pt72);
                        break;
                }
            }
            else
            {
                // Above 1.2 a larger font asset is installed but the recorded number stays
                // nominal, e.g. Pt24 installs FontGost30 while CurrentFontSizeInPt becomes 24.
                switch (fontSize)
                {
                    case FontSize.Pt18:
                        SetFont(common.FontGost20, 18, FontSize.Pt18);
                        break;
                    case FontSize.Pt24:
                        SetFont(common.FontGost30, 24, FontSize.Pt24);
                        break;
                    case FontSize.Pt30:
                        SetFont(common.FontGost36, 30, FontSize.Pt30);
                        break;
                    case FontSize.Pt36:
                        SetFont(common.FontGost40, 36, FontSize.Pt36);
                        break;
                    case FontSize.Pt40:
                        SetFont(common.FontGost48, 40, FontSize.Pt40);
                        break;
                    case FontSize.Pt48:
                        SetFont(common.FontGost58, 48, FontSize.Pt48);
                        break;
                    case FontSize.Pt72:
                        SetFont(common.FontGost72, 72, FontSize.Pt72);
                        break;
                }
            }
        }

        /// <summary>
        /// Unity allows GUI.skin to be read only while OnGUI is running, so this and SetFontSize
        /// must be called from there. The new font applies to every later GUI call that uses the
        /// skin's default font.
        /// </summary>
        private static void SetFont(Font font, int fontSizeInPt, FontSize fontSize)
        {
            GUI.skin.font = font;
            currentFontSizeInPt = fontSizeInPt;
            currentFontSize = fontSize;
        }
    }
}
