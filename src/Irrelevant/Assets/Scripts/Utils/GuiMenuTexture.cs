/*
 * Holds texture asset paths as string constants, so that other code can refer to them by name. The
 * values fall under three roots: "GUI/Textures/Menu3/" with file names starting "Menu",
 * "Textures/" with file names starting "ggui ", and a single path under
 * "Objects/Missions/Textures/". No value carries a file extension. A file that is moved or renamed
 * on disk needs its string here changed to match.
 */
namespace Irrelevant.Assets.Scripts.Utils
{
    /// <summary>
    /// Texture names, used in menu.
    /// </summary>
	internal class GuiMenuTexture
	{

		/// <summary>
		/// The fuel, gold and silver stars each come as an Off and an On path that differ only in
		/// that suffix.
		/// </summary>
		public const string MenuFuelStarOff = "GUI/Textures/Menu3/MenuFuelStarOff";
		public const string MenuFuelStarOn = "GUI/Textures/Menu3/MenuFuelStarOn";
		public const string TextureAirFieldSmall = "GUI/Textures/Menu3/MenuAirFieldSmall";
		/// <summary>
		/// Both rocket constants point at the same base name with the "unsel" suffix; this one uses
		/// "v2", and TextureRocket further down uses "v1".
		/// </summary>
		public const string TextureAutorocket = "Textures/ggui rocket v2 unsel";
		public const string TextureAutorocketSentPic = "Textures/ggui alarm";
		public const string TextureBigLock = "GUI/Textures/Menu3/MenuBigLock";
		public const string TextureButtonFacebook = "GUI/Textures/Menu3/MenuButtonFacebook";
		public const string TextureButtonSite = "GUI/Textures/Menu3/MenuButtonSite";
		/// <summary>
		/// The three gold purchase images are numbered 1 to 3 in both the constant name and the
		/// file name.
		/// </summary>
		public const string TextureBuyGold1 = "GUI/Textures/Menu3/MenuBuyGold1";
		public const string TextureBuyGold2 = "GUI/Textures/Menu3/MenuBuyGold2";
		public const string TextureBuyGold3 = "GUI/Textures/Menu3/MenuBuyGold3";
		/// <summary>
		/// The calibrate image's file is named after the accelerometer and lives under the
		/// "Textures/ggui" root, not the menu folder.
		/// </summary>
		public const string TextureCalibrate = "Textures/ggui accelerometer";
		public const string TextureCamera = "Textures/ggui camera";
		/// <summary>
		/// Constant and file order their words differently here: the constant ends in Icon while
		/// the file begins "MenuIcon". The hangar, instructions, exit, multiplayer, profile and
		/// skin icons follow the same pattern.
		/// </summary>
		public const string TextureCompaignIcon = "GUI/Textures/Menu3/MenuIconCompaign";
		public const string TextureIconHighlight = "GUI/Textures/Menu3/MenuIconHighlight";

		public const string TextureComplete = "GUI/Textures/Menu3/MenuComplete";
		public const string TextureComplexityBorder = "GUI/Textures/Menu3/MenuComplexityBorder";
		/// <summary>
		/// Drop-up button pieces are Center, No and Right, with On variants only for No and Right.
		/// </summary>
		public const string TextureDropUpButtonCenter = "GUI/Textures/Menu3/MenuDropUpButtonCenter";
		public const string TextureDropUpButtonNo = "GUI/Textures/Menu3/MenuDropUpButtonNo";
		public const string TextureDropUpButtonRight = "GUI/Textures/Menu3/MenuDropUpButtonRight";
		public const string TextureDropUpButtonNoOn = "GUI/Textures/Menu3/MenuDropUpButtonNoOn";
		public const string TextureDropUpButtonRightOn = "GUI/Textures/Menu3/MenuDropUpButtonRightOn";
		/// <summary>
		/// The difficulty images Easy, Hard and Normal are spread through the list rather than
		/// grouped; Normal sits much further down.
		/// </summary>
		public const string TextureEasy = "GUI/Textures/Menu3/MenuEasy";
		/// <summary>
		/// The fuel gauge is drawn from an inner and an outer image, paired like the joystick's
		/// inner and outer images below.
		/// </summary>
		public const string TextureFuelInner = "GUI/Textures/Menu3/MenuFuelInner";
		public const string TextureFuelOuter = "GUI/Textures/Menu3/MenuFuelOuter";
		public const string TextureGetFullVersion = "GUI/Textures/Menu3/MenuGetFullVersion";
		public const string TextureGoldStarOff = "GUI/Textures/Menu3/MenuGoldStarOff";
		public const string TextureGoldStarOn = "GUI/Textures/Menu3/MenuGoldStarOn";
		public const string TextureGreateIndustrySmall = "GUI/Textures/Menu3/MenuGreateIndustrySmall";
		public const string TextureGun = "Textures/ggui gun";
		public const string TextureHangarIcon = "GUI/Textures/Menu3/MenuIconHangar";
		public const string TextureHard = "GUI/Textures/Menu3/MenuHard";
		/// <summary>
		/// One picture per helicopter model, each file named "MenuHelicopter" plus the same model
		/// code used in the constant. TextureHelicopterName sits in this run but carries no model
		/// code. The run is alphabetical up to Uh60, with At99 and X2 after it.
		/// </summary>
		public const string TextureHelicopterAh1W = "GUI/Textures/Menu3/MenuHelicopterAh1W";
		public const string TextureHelicopterAh64 = "GUI/Textures/Menu3/MenuHelicopterAh64";
		public const string TextureHelicopterAs332 = "GUI/Textures/Menu3/MenuHelicopterAs332";
		public const string TextureHelicopterKa50 = "GUI/Textures/Menu3/MenuHelicopterKa50";
		public const string TextureHelicopterKa52 = "GUI/Textures/Menu3/MenuHelicopterKa52";
		public const string TextureHelicopterKa58 = "GUI/Textures/Menu3/MenuHelicopterKa58";
		public const string TextureHelicopterMd500 = "GUI/Textures/Menu3/MenuHelicopterMd500";
		public const string TextureHelicopterMi24 = "GUI/Textures/Menu3/MenuHelicopterMi24";
		public const string TextureHelicopterMi28 = "GUI/Textures/Menu3/MenuHelicopterMi28";
		public const string TextureHelicopterMi8 = "GUI/Textures/Menu3/MenuHelicopterMi8";
		public const string TextureHelicopterName = "GUI/Textures/Menu3/MenuHelicopterName";
		public const string TextureHelicopterPah2 = "GUI/Textures/Menu3/MenuHelicopterPah2";
		public const string TextureHelicopterRah66 = "GUI/Textures/Menu3/MenuHelicopterRah66";
		public const string TextureHelicopterUh1 = "GUI/Textures/Menu3/MenuHelicopterUh1";
		public const string TextureHelicopterUh60 = "GUI/Textures/Menu3/MenuHelicopterUh60";
		public const string TextureHelicopterAt99 = "GUI/Textures/Menu3/MenuHelicopterAt99";
		public const string TextureHelicopterX2 = "GUI/Textures/Menu3/MenuHelicopterX2";
		/// <summary>
		/// The constant speaks of hit points, but the file is named health.
		/// </summary>
		public const string TextureHitPoints = "Textures/ggui health";
		public const string TextureInstructionsIcon = "GUI/Textures/Menu3/MenuIconInstructions";
		public const string TextureExitIcon = "GUI/Textures/Menu3/MenuIconExit";
		/// <summary>
		/// The joystick constants point at files named "movie button inner" and "movie button
		/// outer".
		/// </summary>
		public const string TextureJoystickInner = "Textures/ggui movie button inner";
		public const string TextureJoystickOuter = "Textures/ggui movie button outer";
		public const string TextureLocal = "GUI/Textures/Menu3/MenuLocal";
		/// <summary>
		/// The three logo variants differ only by suffix: none, Hd and Lite.
		/// </summary>
		public const string TextureLogo = "GUI/Textures/Menu3/MenuLogo";
		public const string TextureLogoHd = "GUI/Textures/Menu3/MenuLogoHd";
		public const string TextureLogoLite = "GUI/Textures/Menu3/MenuLogoLite";
		public const string TextureMainWindow = "GUI/Textures/Menu3/MenuMainWindow";
	    public const string TextureMainWindowBig = "GUI/Textures/Menu3/MenuMainWindowBig";
		/// <summary>
		/// MaxHeightPic, ParctronicPic and AutorocketSentPic carry the Pic suffix in the constant
		/// name only, not in the file name.
		/// </summary>
		public const string TextureMaxHeightPic = "Textures/ggui max height";
		public const string TextureMexicanGulfSmall = "GUI/Textures/Menu3/MenuMexicanGulfSmall";
		/// <summary>
		/// Mission images come in Icon and Picture pairs that share one stem: Attack, Defence,
		/// FreeFly, Learning, Ship, Sos and Survival.
		/// </summary>
		public const string TextureMissionAttackIcon = "GUI/Textures/Menu3/MenuMissionAttackIcon";
		public const string TextureMissionAttackPicture = "GUI/Textures/Menu3/MenuMissionAttackPicture";
		public const string TextureMissionDefenceIcon = "GUI/Textures/Menu3/MenuMissionDefenceIcon";
		public const string TextureMissionDefencePicture = "GUI/Textures/Menu3/MenuMissionDefencePicture";
		public const string TextureMissionFreeFlyIcon = "GUI/Textures/Menu3/MenuMissionFreeFlyIcon";
		public const string TextureMissionFreeFlyPicture = "GUI/Textures/Menu3/MenuMissionFreeFlyPicture";
		public const string TextureMissionLearningIcon = "GUI/Textures/Menu3/MenuMissionLearningIcon";
		public const string TextureMissionLearningPicture = "GUI/Textures/Menu3/MenuMissionLearningPicture";
		/// <summary>
		/// The mission lock has no Icon or Picture counterpart, and it is a different file from
		/// TextureBigLock near the top.
		/// </summary>
		public const string TextureMissionLock = "GUI/Textures/Menu3/MenuMissionLock";
		public const string TextureMissionShipIcon = "GUI/Textures/Menu3/MenuMissionShipIcon";
		public const string TextureMissionShipPicture = "GUI/Textures/Menu3/MenuMissionShipPicture";
		public const string TextureMissionSosIcon = "GUI/Textures/Menu3/MenuMissionSosIcon";
		public const string TextureMissionSosPicture = "GUI/Textures/Menu3/MenuMissionSosPicture";
		public const string TextureMissionSurvivalIcon = "GUI/Textures/Menu3/MenuMissionSurvivalIcon";
		public const string TextureMissionSurvivalPicture = "GUI/Textures/Menu3/MenuMissionSurvivalPicture";
		/// <summary>
		/// The three training constants leave the word Training out of their file names: each file
		/// is "MenuMission" plus DeathMatch, Rings or Targets, then Icon or Picture.
		/// </summary>
		public const string TextureMissionTrainingDeathMatchIcon = "GUI/Textures/Menu3/MenuMissionDeathMatchIcon";
		public const string TextureMissionTrainingDeathMatchPicture = "GUI/Textures/Menu3/MenuMissionDeathMatchPicture";
		public const string TextureMissionTrainingRingsIcon = "GUI/Textures/Menu3/MenuMissionRingsIcon";
		public const string TextureMissionTrainingRingsPicture = "GUI/Textures/Menu3/MenuMissionRingsPicture";
		public const string TextureMissionTrainingTargetsIcon = "GUI/Textures/Menu3/MenuMissionTargetsIcon";
		public const string TextureMissionTrainingTargetsPicture = "GUI/Textures/Menu3/MenuMissionTargetsPicture";
		public const string TextureMultiplayerIcon = "GUI/Textures/Menu3/MenuIconMultiplayer";

		public const string TextureNormal = "GUI/Textures/Menu3/MenuNormal";
		/// <summary>
		/// Local and Online are separate images, listed apart from each other.
		/// </summary>
		public const string TextureOnline = "GUI/Textures/Menu3/MenuOnline";
		public const string TextureParctronicPic = "Textures/ggui parktronic";
		/// <summary>
		/// The pause constant points at a file named "ggui menu".
		/// </summary>
		public const string TexturePause = "Textures/ggui menu";

		public const string TexturePilotInfo = "GUI/Textures/Menu3/MenuPilotInfo";
		/// <summary>
		/// The constant says pilot, but the file says player.
		/// </summary>
		public const string TexturePilotName = "GUI/Textures/Menu3/MenuPlayerName";
		/// <summary>
		/// The three player-name images share the base "ggui player name" and differ only by
		/// suffix: " on", none, and " 1".
		/// </summary>
		public const string TexturePlayers = "Textures/ggui player name on";
		public const string TexturePlayersSelected = "Textures/ggui player name";
		public const string TexturePlayersTeam = "Textures/ggui player name 1";
		public const string TextureProfileIcon = "GUI/Textures/Menu3/MenuIconProfile";
		public const string TexturePurchaseButton = "GUI/Textures/Menu3/MenuPurchaseButton";
		public const string TextureRepair = "GUI/Textures/Menu3/MenuRepair";
		public const string TextureRocket = "Textures/ggui rocket v1 unsel";
		/// <summary>
		/// This is the only path under "Objects/Missions/Textures/". Its file name starts with a
		/// digit and contains a space, so it has to be kept exactly as written.
		/// </summary>
		public const string TextureRotateIphone = "Objects/Missions/Textures/1 study";
		public const string TextureSilverStarOff = "GUI/Textures/Menu3/MenuSilverStarOff";
		public const string TextureSilverStarOn = "GUI/Textures/Menu3/MenuSilverStarOn";
		public const string TextureSortDown = "GUI/Textures/Menu3/MenuSortDown";
		public const string TextureSortUp = "GUI/Textures/Menu3/MenuSortUp";
		public const string TextureSphere = "Textures/ggui shar";
		public const string TextureTextBoxSmall = "GUI/Textures/Menu3/MenuTextBoxSmall";
		public const string TextureTime = "Textures/ggui timer";
		/// <summary>
		/// Upgrade images come full size for Armor, AutoLock, Control, Gun and Rocket, with Small
		/// variants only for AutoLock, Gun and Rocket.
		/// </summary>
		public const string TextureUpgradeArmor = "GUI/Textures/Menu3/MenuUpgradeArmor";
		public const string TextureUpgradeAutoLock = "GUI/Textures/Menu3/MenuUpgradeAutoLock";
		public const string TextureUpgradeAutoLockSmall = "GUI/Textures/Menu3/MenuUpgradeAutoLockSmall";
		public const string TextureUpgradeControl = "GUI/Textures/Menu3/MenuUpgradeControl";
		public const string TextureUpgradeGun = "GUI/Textures/Menu3/MenuUpgradeGun";
		public const string TextureUpgradeGunSmall = "GUI/Textures/Menu3/MenuUpgradeGunSmall";
		
		public const string TextureUpgradeRocket = "GUI/Textures/Menu3/MenuUpgradeRocket";
		public const string TextureUpgradeRocketSmall = "GUI/Textures/Menu3/MenuUpgradeRocketSmall";
		
		
        /// <summary>
        /// The empty message box, followed by the upgrade label box and its pointer.
        /// </summary>
        public const string TextureMessageBoxEmpty = "GUI/Textures/Menu3/MenuMessageBoxEmpty";
        public const string TextureUpgradeLabelBox = "GUI/Textures/Menu3/MenuUpgradeLabelBox";
        public const string TextureUpgradeLabelPointer = "GUI/Textures/Menu3/MenuUpgradeLabelPointer";

	    /// <summary>
	    /// The alert window and the FAQ button sit outside the main run of menu images.
	    /// </summary>
	    public const string TextureAlertWindow = "GUI/Textures/Menu3/MenuAlertWindow";
	    public const string TextureButtonFaq = "GUI/Textures/Menu3/MenuButtonFaq";

	    /// <summary>
	    /// Upgrade icons follow the stem "MenuUpgradeIcon" plus a name: Xp, Repair, Shield, Gesture
	    /// or Silver.
	    /// </summary>
	    public const string TextureUpgradeIconXp = "GUI/Textures/Menu3/MenuUpgradeIconXp";
	    public const string TextureUpgradeIconRepair = "GUI/Textures/Menu3/MenuUpgradeIconRepair";
	    public const string TextureUpgradeIconShield = "GUI/Textures/Menu3/MenuUpgradeIconShield";
	    public const string TextureUpgradeIconGesture = "GUI/Textures/Menu3/MenuUpgradeIconGesture";
	    public const string TextureUpgradeIconSilver = "GUI/Textures/Menu3/MenuUpgradeIconSilver";
        /// <summary>
        /// The statistics rows have a "My" image for the position column, plus Dark and Light
        /// variants for both position and cell images.
        /// </summary>
        public const string TextureStatisticsPositionMy = "GUI/Textures/Menu3/MenuStatisticsPositionMy";
        public const string TextureStatisticsPositionDark = "GUI/Textures/Menu3/MenuStatisticsPositionDark";
        public const string TextureStatisticsPositionLight = "GUI/Textures/Menu3/MenuStatisticsPositionLight";
        public const string TextureStatisticsCellDark = "GUI/Textures/Menu3/MenuStatisticsCellDark";
        public const string TextureStatisticsCellLight = "GUI/Textures/Menu3/MenuStatisticsCellLight";

        public const string TextureTopScoresBack = "GUI/Textures/Menu3/MenuTopScoresBack";
        public const string TextureCategoryCaption = "GUI/Textures/Menu3/MenuCategoryCaption";

        /// <summary>
        /// Category images come in Big and Small sizes, next to the caption above.
        /// </summary>
        public const string TextureCategoryBig = "GUI/Textures/Menu3/MenuCategoryBig";
        public const string TextureCategorySmall = "GUI/Textures/Menu3/MenuCategorySmall";
        /// <summary>
        /// Skin images are an icon, four skin pictures (Chaos, Camouflage, Individuality and
        /// Stock), and On and Off line images.
        /// </summary>
        public const string TextureSkinIcon = "GUI/Textures/Menu3/MenuIconSkin";
        public const string TextureSkinChaos = "GUI/Textures/Menu3/MenuSkinChaos";
        public const string TextureSkinCamouflage = "GUI/Textures/Menu3/MenuSkinCamouflage";
        public const string TextureSkinIndividuality = "GUI/Textures/Menu3/MenuSkinIndividuality";
        public const string TextureSkinStock = "GUI/Textures/Menu3/MenuSkinStock";
        public const string TextureSkinLineOn = "GUI/Textures/Menu3/MenuSkinLineOn";
        public const string TextureSkinLineOff = "GUI/Textures/Menu3/MenuSkinLineOff";
        

        /// <summary>
        /// Platform icons for Android and iOS.
        /// </summary>
        public const string TextureIconAndroid = "GUI/Textures/Menu3/MenuIconAndroid";
        public const string TextureIconIos = "GUI/Textures/Menu3/MenuIconIos";

		

	}
}
