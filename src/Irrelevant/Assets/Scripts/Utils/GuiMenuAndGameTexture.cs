/*
 * Lists interface texture paths as string constants, all in the GUI/Textures/Menu3 folder. Every
 * file name starts with Menu and has no extension. The class holds no state or behavior; each
 * member only names one asset path.
 */
namespace Irrelevant.Assets.Scripts.Utils
{
    /// <summary>
    /// Being internal, these constants are visible only inside the assembly that compiles this
    /// file.
    /// </summary>
    internal class GuiMenuAndGameTexture
    {
        #region HUD

        /// <summary>
        /// The constant name puts Back before Icon, but the file is MenuIconBack; the other Icon
        /// constants follow the same pattern. Search for assets by the path string, not the
        /// constant name.
        /// </summary>
        public const string TextureBackIcon = "GUI/Textures/Menu3/MenuIconBack";
        public const string TextureBigInput = "GUI/Textures/Menu3/MenuBigInput";
        public const string TextureBorder = "GUI/Textures/Menu3/MenuBorder";
        /// <summary>
        /// Button textures come in state sets that share a base path: a plain image plus Pushed
        /// and, for some buttons, Marked variants. Central and Left have no Marked variant here.
        /// </summary>
        public const string TextureCentralButton = "GUI/Textures/Menu3/MenuCentralButton";
        public const string TextureCentralButtonPushed = "GUI/Textures/Menu3/MenuCentralButtonPushed";
        public const string TextureChatIcon = "GUI/Textures/Menu3/MenuIconChat";
        public const string TextureConfirmButton = "GUI/Textures/Menu3/MenuConfirmButton";
        public const string TextureConfirmButtonMarked = "GUI/Textures/Menu3/MenuConfirmButtonMarked";
        public const string TextureConfirmButtonPushed = "GUI/Textures/Menu3/MenuConfirmButtonPushed";
        public const string TextureConfirmLabel = "GUI/Textures/Menu3/MenuConfirmLabel";
        /// <summary>
        /// Corners and CornersBold differ only by the Bold suffix, in both the constant name and
        /// the path.
        /// </summary>
        public const string TextureCorners = "GUI/Textures/Menu3/MenuCorners";
        public const string TextureCornersBold = "GUI/Textures/Menu3/MenuCornersBold";
        public const string TextureDescriptionBack = "GUI/Textures/Menu3/MenuDescriptionBack";
        /// <summary>
        /// Gold and Silver each have a Big and a Small path. The Silver pair sits further down
        /// because the list is mostly alphabetical by constant name.
        /// </summary>
        public const string TextureGoldBig = "GUI/Textures/Menu3/MenuGoldBig";
        public const string TextureGoldSmall = "GUI/Textures/Menu3/MenuGoldSmall";
        public const string TextureIconsBackLine = "GUI/Textures/Menu3/MenuIconsBackLine";
        public const string TextureLeftArrow = "GUI/Textures/Menu3/MenuLeftArrow";
        public const string TextureLeftButton = "GUI/Textures/Menu3/MenuLeftButton";
        public const string TextureLeftButtonPushed = "GUI/Textures/Menu3/MenuLeftButtonPushed";
        /// <summary>
        /// TextureLoading points at MenuLoading, a different file from the MenuLoadingBack,
        /// MenuLoadingLogo, MenuLoadingOn and MenuLoadingOff paths in GuiLoadingLevelTextures.
        /// </summary>
        public const string TextureLoading = "GUI/Textures/Menu3/MenuLoading";
        /// <summary>
        /// Main window paths are spread out: MainWindowSmall here, the window head near the end,
        /// and MainWindowMini as the last entry.
        /// </summary>
        public const string TextureMainWindowSmall = "GUI/Textures/Menu3/MenuMainWindowSmall";
        public const string TextureMissionBox = "GUI/Textures/Menu3/MenuMissionBox";
        public const string TextureMoney = "GUI/Textures/Menu3/MenuMoney";
        public const string TextureNewRankBox = "GUI/Textures/Menu3/MenuNewRankBox";
        public const string TextureNextIcon = "GUI/Textures/Menu3/MenuIconNext";
        public const string TextureOptionsIcon = "GUI/Textures/Menu3/MenuIconOptions";
        public const string TexturePassword = "GUI/Textures/Menu3/MenuPassword";
        public const string TextureProfileItem = "GUI/Textures/Menu3/MenuProfileItem";
        public const string TextureProfileItemCover = "GUI/Textures/Menu3/MenuProfileItemCover";
        /// <summary>
        /// Eleven rank paths, MenuRank1 through MenuRank11, with the number in each constant name
        /// matching its path. There is no MenuRank0 and no MenuRank12.
        /// </summary>
        public const string TextureRank1 = "GUI/Textures/Menu3/MenuRank1";
        public const string TextureRank2 = "GUI/Textures/Menu3/MenuRank2";
        public const string TextureRank3 = "GUI/Textures/Menu3/MenuRank3";
        public const string TextureRank4 = "GUI/Textures/Menu3/MenuRank4";
        public const string TextureRank5 = "GUI/Textures/Menu3/MenuRank5";
        public const string TextureRank6 = "GUI/Textures/Menu3/MenuRank6";
        public const string TextureRank7 = "GUI/Textures/Menu3/MenuRank7";
        public const string TextureRank8 = "GUI/Textures/Menu3/MenuRank8";
        public const string TextureRank9 = "GUI/Textures/Menu3/MenuRank9";
        public const string TextureRank10 = "GUI/Textures/Menu3/MenuRank10";
        public const string TextureRank11 = "GUI/Textures/Menu3/MenuRank11";
        public const string TextureRestartIcon = "GUI/Textures/Menu3/MenuIconRestart";
        public const string TextureResumeIcon = "GUI/Textures/Menu3/MenuIconResume";
        /// <summary>
        /// Reward paths all use the MenuReward prefix. Named medals are single entries, while
        /// Experienced, Sniper and Warrior each have four numbered levels, 1 to 4.
        /// </summary>
        public const string TextureRewardAirForceCross = "GUI/Textures/Menu3/MenuRewardAirForceCross";
        public const string TextureRewardAirForceMedalOfHonor = "GUI/Textures/Menu3/MenuRewardAirForceMedalOfHonor";
        public const string TextureRewardAirMedal = "GUI/Textures/Menu3/MenuRewardAirMedal";
        public const string TextureRewardAirmansMedal = "GUI/Textures/Menu3/MenuRewardAirmansMedal";
        public const string TextureRewardBronzeStarMedal = "GUI/Textures/Menu3/MenuRewardBronzeStarMedal";
        public const string TextureRewardDistinguishedFlyingCross = "GUI/Textures/Menu3/MenuRewardDistinguishedFlyingCross";
        public const string TextureRewardExperienced1 = "GUI/Textures/Menu3/MenuRewardExperienced1";
        public const string TextureRewardExperienced2 = "GUI/Textures/Menu3/MenuRewardExperienced2";
        public const string TextureRewardExperienced3 = "GUI/Textures/Menu3/MenuRewardExperienced3";
        public const string TextureRewardExperienced4 = "GUI/Textures/Menu3/MenuRewardExperienced4";
        public const string TextureRewardGoldStarMedal = "GUI/Textures/Menu3/MenuRewardGoldStarMedal";
        public const string TextureRewardGoldStarOfHero = "GUI/Textures/Menu3/MenuRewardGoldStarOfHero";
        public const string TextureRewardMedalOfCourage = "GUI/Textures/Menu3/MenuRewardMedalOfCourage";
        public const string TextureRewardMedalOfHonor = "GUI/Textures/Menu3/MenuRewardMedalOfHonor";
        public const string TextureRewardMedalOfOrderForServicesToMotherland = "GUI/Textures/Menu3/MenuRewardMedalOfOrderForServicesToMotherland";
        public const string TextureRewardNesterovMedal = "GUI/Textures/Menu3/MenuRewardNesterovMedal";
        public const string TextureRewardOrderForSpecialServices = "GUI/Textures/Menu3/MenuRewardOrderForSpecialServices";
        public const string TextureRewardPurpleHeartMedal = "GUI/Textures/Menu3/MenuRewardPurpleHeartMedal";
        public const string TextureRewardSniper1 = "GUI/Textures/Menu3/MenuRewardSniper1";
        public const string TextureRewardSniper2 = "GUI/Textures/Menu3/MenuRewardSniper2";
        public const string TextureRewardSniper3 = "GUI/Textures/Menu3/MenuRewardSniper3";
        public const string TextureRewardSniper4 = "GUI/Textures/Menu3/MenuRewardSniper4";
        /// <summary>
        /// Only the 1st and 4th degree St George cross paths exist; no 2nd or 3rd degree constants
        /// are defined.
        /// </summary>
        public const string TextureRewardStGeorgeCrossOf1StDegree = "GUI/Textures/Menu3/MenuRewardStGeorgeCrossOf1StDegree";
        public const string TextureRewardStGeorgeCrossOf4ThDegree = "GUI/Textures/Menu3/MenuRewardStGeorgeCrossOf4ThDegree";
        public const string TextureRewardTab = "GUI/Textures/Menu3/MenuRewardTab";
        public const string TextureRewardWarrior1 = "GUI/Textures/Menu3/MenuRewardWarrior1";
        public const string TextureRewardWarrior2 = "GUI/Textures/Menu3/MenuRewardWarrior2";
        public const string TextureRewardWarrior3 = "GUI/Textures/Menu3/MenuRewardWarrior3";
        public const string TextureRewardWarrior4 = "GUI/Textures/Menu3/MenuRewardWarrior4";
        /// <summary>
        /// Among the side buttons, only the right and right-left sets have a Marked state. The
        /// arrows are single plain images.
        /// </summary>
        public const string TextureRightArrow = "GUI/Textures/Menu3/MenuRightArrow";
        public const string TextureRightButton = "GUI/Textures/Menu3/MenuRightButton";
        public const string TextureRightButtonPushed = "GUI/Textures/Menu3/MenuRightButtonPushed";
        /// <summary>
        /// Marked is declared after Pushed here, out of alphabetical order; declaration order has
        /// no effect on const members.
        /// </summary>
        public const string TextureRightButtonMarked = "GUI/Textures/Menu3/MenuRightButtonMarked";
        /// <summary>
        /// RightLeftButton is its own texture, separate from RightButton and LeftButton, with
        /// plain, Pushed and Marked states.
        /// </summary>
        public const string TextureRightLeftButton = "GUI/Textures/Menu3/MenuRightLeftButton";
        public const string TextureRightLeftButtonPushed = "GUI/Textures/Menu3/MenuRightLeftButtonPushed";
        public const string TextureRightLeftButtonMarked = "GUI/Textures/Menu3/MenuRightLeftButtonMarked";
        public const string TextureScrollHint = "GUI/Textures/Menu3/MenuScrollHint";
        public const string TextureSilverBig = "GUI/Textures/Menu3/MenuSilverBig";
        public const string TextureSilverSmall = "GUI/Textures/Menu3/MenuSilverSmall";
        public const string TextureSliderBack = "GUI/Textures/Menu3/MenuSliderBack";
        /// <summary>
        /// The constant says SliderBigBack, but the file is MenuSliderBackBig, while the thumb
        /// keeps Big before Thumb in both. Match assets by the path.
        /// </summary>
        public const string TextureSliderBigBack = "GUI/Textures/Menu3/MenuSliderBackBig";
        public const string TextureSliderBigThumb = "GUI/Textures/Menu3/MenuSliderBigThumb";
        public const string TextureSliderThumb = "GUI/Textures/Menu3/MenuSliderThumb";
        /// <summary>
        /// Statistics paths come in Big4Lines, Progress and Small forms, plus an icon whose file
        /// follows the MenuIcon naming.
        /// </summary>
        public const string TextureStatisticsBig4Lines = "GUI/Textures/Menu3/MenuStatisticsBig4Lines";
        public const string TextureStatisticsIcon = "GUI/Textures/Menu3/MenuIconStatistics";
        public const string TextureStatisticsProgress = "GUI/Textures/Menu3/MenuStatisticsProgress";
        public const string TextureStatisticsSmall = "GUI/Textures/Menu3/MenuStatisticsSmall";
        /// <summary>
        /// Tab paths cover Border, Dark and Light, each a separate file.
        /// </summary>
        public const string TextureTabBorder = "GUI/Textures/Menu3/MenuTabBorder";
        public const string TextureTabDark = "GUI/Textures/Menu3/MenuTabDark";
        public const string TextureTabLight = "GUI/Textures/Menu3/MenuTabLight";
        /// <summary>
        /// Only two team paths are defined, Team1 and Team2.
        /// </summary>
        public const string TextureTeam1 = "GUI/Textures/Menu3/MenuTeam1";
        public const string TextureTeam2 = "GUI/Textures/Menu3/MenuTeam2";
        public const string TextureTextBox = "GUI/Textures/Menu3/MenuTextBox";
        public const string TextureTitle = "GUI/Textures/Menu3/MenuTitle";
        /// <summary>
        /// UpgradeLineBack and UpgradeLineFore form a Back and Fore pair that share one base name.
        /// </summary>
        public const string TextureUpgradeLineBack = "GUI/Textures/Menu3/MenuUpgradeLineBack";
        public const string TextureUpgradeLineFore = "GUI/Textures/Menu3/MenuUpgradeLineFore";
        /// <summary>
        /// TextureWindowHead maps to MenuMainWindowHead, which includes Main, while
        /// TextureWindowHeadComplete maps to MenuWindowHeadComplete, which does not.
        /// </summary>
        public const string TextureWindowHead = "GUI/Textures/Menu3/MenuMainWindowHead";
        public const string TextureWindowHeadComplete = "GUI/Textures/Menu3/MenuWindowHeadComplete";
        /// <summary>
        /// The Zebra textures come as a Left and Right pair.
        /// </summary>
        public const string TextureZebraLeft = "GUI/Textures/Menu3/MenuZebraLeft";
        public const string TextureZebraRight = "GUI/Textures/Menu3/MenuZebraRight";
        /// <summary>
        /// Declared last rather than next to TextureMainWindowSmall; the position changes nothing
        /// for a const.
        /// </summary>
        public const string TextureMainWindowMini = "GUI/Textures/Menu3/MenuMainWindowMini";
        #endregion
    }
}
