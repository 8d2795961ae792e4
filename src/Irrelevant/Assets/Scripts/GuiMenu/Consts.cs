/*
 * Holds layout numbers and a color palette for the GUI menus. The const values are compiled into
 * every caller and can be used for const locals, as DrawMainWindowMini does with MainWindowMiniTop
 * and MainWindowLeft. The Color fields are static readonly, and the int fields after them are
 * plain mutable statics read at each use.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GuiMenu
{
    public static class Consts
    {
        /// <summary>
        /// A change to one of these constants takes effect in another assembly only after that
        /// assembly is recompiled, since the value is copied into the caller.
        /// </summary>
        public const int CornersTop = 514;
        public const int FullItemCornersWidth = 162;
        public const int MainWindowLeft = 120;
        public const int MainWindowSmallTop = 59;
        public const int MainWindowTop = 63;
        public const int MainWindowMiniTop = 140;

        /// <summary>
        /// These share names with ColorHelper's colors but differ in value, except LightBlueColor,
        /// which is 168, 184, 196 in both; AlertHelper's big window uses the ColorHelper version.
        /// </summary>
        public static readonly Color AlmostWhiteColor = new Color(217 / 255f, 226 / 255f, 232 / 255f, 1);
        public static readonly Color DarkBlueColor = new Color(99 / 255f, 114 / 255f, 126 / 255f, 1);
        public static readonly Color DarkGreyColor = new Color(79 / 255f, 89 / 255f, 96 / 255f, 1);
        public static readonly Color LightBlueColor = new Color(168 / 255f, 184 / 255f, 196 / 255f, 1);
        public static readonly Color LightGreyColor = new Color(145 / 255f, 157 / 255f, 161 / 255f, 1);
        /// <summary>
        /// Same value as Color.white.
        /// </summary>
        public static readonly Color WhiteColor = Color.white;

        /// <summary>
        /// Assigning one of these at run time changes every layout that reads it afterwards.
        /// </summary>
        public static int BigButtonLeftPadding = 10;
        public static int BigButtonTopPadding = 10;
        public static int ButtonBigTopPadding = 11;
        public static int ButtonLeftPadding = 22;
        public static int ButtonTopPadding = 6;
        public static int CornersArrowsTop = 519;
        public static int CornersBackLineTop = 515;
        public static int CornersIconLeftOffset = 32;
        public static int CornersIconTopOffset = 4;
        public static int CornersLabelTop = 609;
        public static int CornersLabelWidth = 212;
        public static int CornersTopTouchSliderOffset = 92;
        public static int CornersWidth = 147;
        public static int LeftArrowLeft = 7;
        public static int LeftTopButtonTop1 = 51;
        public static int LeftTopButtonTop2 = 128;
        public static int LeftTopButtonTop3 = 205;
        public static int MainWindowBottomButtonNameLeftOffset = 55;
        public static int MainWindowBottomButtonNameTopOffset = 3;
        public static int MainWindowHeadLeft = 135;
        public static int MainWindowHeadTop = 7;
        public static int MainWindowLeftButtonLeftOffset = -10;
        /// <summary>
        /// AlertHelper passes this and MainWindowTopNotScaleFrom as the anchor for ScalePosition
        /// rects and for the big window's OK button.
        /// </summary>
        public static int MainWindowLeftNotScaleFrom = 477;
        /// <summary>
        /// With MainWindowRightButtonTopOffset, this places the right-hand window button at 578,
        /// 515 before any per-window shift.
        /// </summary>
        public static int MainWindowRightButtonLeftOffset = 578;
        public static int MainWindowRightButtonTopOffset = 515;
        public static int MainWindowRightLeftButtonLeftOffset = 423;
        public static int MainWindowRightLeftCentralButtonLeftOffset = 392;
        public static int MainWindowRightLeftLeftButtonLeftOffset = 236;
        public static int MainWindowSmallLeft = 125;
        public static int MainWindowSmallLeftNotScaleFrom = 482;
        public static int MainWindowSmallRightButtonLeftOffset = 567;
        public static int MainWindowSmallRightButtonTopOffset = 405;
        public static int MainWindowSmallTopInGame = 59;
        /// <summary>
        /// Computed once when the type initializes, as 59 + 218 = 277, equal to
        /// MainWindowSmallTopNotScaleFrom; a later change to MainWindowSmallTopInGame does not
        /// update it.
        /// </summary>
        public static int MainWindowSmallTopInGameNotScaleFrom = MainWindowSmallTopInGame + 218;
        public static int MainWindowSmallTopNotScaleFrom = 277;
        public static int MainWindowTopNotScaleFrom = 329;
        /// <summary>
        /// AlertHelper subtracts 25 from this for its 689-wide message panel.
        /// </summary>
        public static int MainWindowWidth = 714;
        public static int NameAndMoneyTopPadding = 7;
        public static int ParametersHangarHeight = 293;
        public static int ParametersHangarTop = 40;
        public static int ParametersShopHeight = 207;
        public static int ParametersShopTop = 57;
        public static int PilotItemFullHeight = 140;
        public static int ProfileItemFirstLineTopOffset = 16;
        public static int ProfileItemFirstParameterLeftOffset = 28;
        public static int ProfileItemFullHeight = 140;
        public static int ProfileItemRightButtonLeftOffset = 573;
        public static int ProfileItemRightButtonTopOffset = 155;
        public static int ProfileItemRightConfirmButtonLeftOffset = 391;
        public static int ProfileItemRightLeftButtonLeftOffset = 419;
        public static int ProfileItemRightLeftConfirmButtonLeftOffset = 238;
        public static int ProfileItemSecondLineTopOffset = 74;
        public static int ProfileItemSecondParameterLeftOffset = 174;
        public static int ProfileScrollLeft = 124;
        public static int ProfileScrollTop = 85;
        public static int RightArrowLeft = 890;
        public static int StatisticsItemBigHeight = 274;
        public static int StatisticsItemSmallHeight = 68;
        public static int StatisticsTop = 40;
        public static int TopButtonsLabelTopOffset = 5;
        public static int TopButtonsTop = 10;
    }
}
