/*
 * Holds asset paths as string constants for loading GUI prefabs and textures at run time. Prefab
 * lists prefab paths and Texture lists image paths; both are plain holders with no behavior, read
 * by callers that pass the strings to a loader such as Resources.Load. Because they are const,
 * each value is copied into the code that uses it when that code is compiled.
 */
namespace Irrelevant.Assets.Scripts.GUI
{
    /// <summary>
    /// Paths follow the same GUI/Prefabs folder that GuiTextManger loads its text prefabs from;
    /// Resources.Load returns null for a path that matches no asset, so a renamed prefab shows up
    /// only when it is loaded.
    /// </summary>
    public class Prefab
    {
        /// <summary>
        /// The value names GuiSlider2Prefab, not a file matching the constant's name, so search by
        /// the string when tracing which asset is loaded.
        /// </summary>
        public const string GuiSliderTeamPrefab = "GUI/Prefabs/GuiSlider2Prefab";

        public const string GuiButtonLabelPrefab = "GUI/Prefabs/GuiButtonLabelPrefab";

        public const string GuiSliderPrefab = "GUI/Prefabs/GuiSliderPrefab";
        public const string GuiButtonPrefab = "GUI/Prefabs/GuiButtonPrefab";
        public const string GuiLabelPrefab = "GUI/Prefabs/GuiLabelPrefab";
        public const string GuiTexturePrefab = "GUI/Prefabs/GuiTexturePrefab";
        public const string GuiImagePrefab = "GUI/Prefabs/GuiImagePrefab";
    }

    /// <summary>
    /// Inside this namespace the name Texture binds to this class before UnityEngine.Texture
    /// brought in by a using directive, so code here that needs Unity's type must write it in full.
    /// </summary>
    public class Texture
    {
        /// <summary>
        /// Paths sit under several roots, GUI/Textures, Textures, Objects/Missions/Textures and
        /// GUI/flags, so each string carries its full folder and cannot be built from one base
        /// path.
        /// </summary>
        public const string Lock = "GUI/Textures/Menu3/MenuBigLock";
        /// <summary>
        /// Spaces in these values are part of the asset names and must match them exactly.
        /// </summary>
        public const string TargetObject = "Textures/ggui house marker";
        public const string TargetShip = "Textures/ggui ship marker";
        public const string CrossHair = "Textures/ggui pricel";
        public const string AutoAimingSmall = "Textures/ggui aa rocket small";
        /// <summary>
        /// Numbered series such as these four, BulletHole1 to 5 and RocketHole1 to 3 differ only in
        /// their final number; adding a step takes both a new asset and a new constant.
        /// </summary>
        public const string AimSector1 = "Textures/ggui auto aim 1";
        public const string AimSector2 = "Textures/ggui auto aim 2";
        public const string AimSector3 = "Textures/ggui auto aim 3";
        public const string AimSector4 = "Textures/ggui auto aim 4";
        public const string RocketSmall = "Textures/ggui rocket small";
        public const string BulletSmall = "Textures/ggui bullet small";
        public const string Menu = "Textures/ggui menu";
        public const string ChangeRocket = "Textures/ggui choose rocket";
        public const string FireBullet = "Textures/ggui gun";
        public const string FireBulletOff = "Textures/ggui gun off";
        public const string FireBulletWeb = "Textures/ggui web gun";
        /// <summary>
        /// Rocket buttons come in pairs, Inactive pointing at an unsel file and Active at a sel
        /// file, so both files of a pair need to exist.
        /// </summary>
        public const string FireRocket1Inactive = "Textures/ggui rocket v1 unsel";
        public const string FireRocket1Active = "Textures/ggui rocket v1 sel";
        public const string FireRocket2Inactive = "Textures/ggui rocket v2 unsel";
        public const string FireRocket2Active = "Textures/ggui rocket v2 sel";
        public const string FireRocketOff = "Textures/ggui rocket off";
        public const string FireRocketWeb = "Textures/ggui web rocket";
        public const string FireAARocketOff = "Textures/ggui aa rocket off";
        public const string FireRocketAaWeb = "Textures/ggui web a rocket";
        public const string Parktronic = "Textures/ggui parktronic";
        public const string Chat = "Textures/ggui chat";
        public const string Next = "Textures/ggui next";
        public const string Team1 = "Textures/ggui team 1";
        public const string Team2 = "Textures/ggui team 2";
        public const string Team1Slider = "Textures/ggui team line 1";
        public const string Team2Slider = "Textures/ggui team line 2";
        public const string PlayerName1 = "Textures/ggui player name";
        public const string PlayerName2 = "Textures/ggui player name on";
        public const string PlayerNameTeam1 = "Textures/ggui player name 1";
        public const string PlayerNameTeam2 = "Textures/ggui player name 2";
        public const string PlayerNameTeamMy1 = "Textures/ggui player name my 1";
        public const string PlayerNameTeamMy2 = "Textures/ggui player name my 2";
        public const string Ring = "Textures/ggui ring";
        public const string BulletHole1 = "Textures/destruction 1";
        public const string BulletHole2 = "Textures/destruction 2";
        public const string BulletHole3 = "Textures/destruction 3";
        public const string BulletHole4 = "Textures/destruction 4";
        public const string BulletHole5 = "Textures/destruction 5";
        public const string RocketHole1 = "Textures/DestructionRocket1";
        public const string RocketHole2 = "Textures/DestructionRocket2";
        public const string RocketHole3 = "Textures/DestructionRocket3";
        public const string RocketAlarm = "Textures/ggui alarm";
        /// <summary>
        /// These learning images live under the missions folder while most of this list uses
        /// Textures; the value, not the constant's number, decides the file, e.g. LearningArrow
        /// loads 4 study.
        /// </summary>
        public const string LearningAccel = "Objects/Missions/Textures/1 study";
        public const string LearningArrow = "Objects/Missions/Textures/4 study";
        public const string LearningJoy1 = "Objects/Missions/Textures/2 study";
        public const string LearningJoy2 = "Objects/Missions/Textures/3 study";
        public const string LearningWasd = "Textures/ggui wasd";
        public const string Calibrate = "Textures/ggui accelerometer";
        public const string Health = "Textures/ggui health";
        public const string InstructorsFace = "Textures/instructor_all";
        public const string MaxHeight = "Textures/ggui max height";
        public const string Lives = "Textures/ggui lives";
        public const string RatingSlider = "Textures/ggui rating slider";
        public const string Shar = "Textures/ggui shar";
        public const string Target = "Textures/ggui target";
        public const string Timer = "Textures/ggui timer";
        public const string Flag = "GUI/flags/by";
        public const string Camera = "Textures/ggui camera";

        /// <summary>
        /// Glow variants reuse their base path with a suffix, e.g. 1 study new becomes 1 study new
        /// glow f, so renaming a base image means renaming its glow files and these constants
        /// together.
        /// </summary>
        public const string LearningArrowGlow = "Objects/Missions/Textures/4 study glow";
        public const string LearningAccelNew = "Objects/Missions/Textures/1 study new";
        public const string LearningAccelGlowForward = "Objects/Missions/Textures/1 study new glow f";
        public const string LearningAccelGlowBackward = "Objects/Missions/Textures/1 study new glow b";
        public const string LearningAccelGlowLeft = "Objects/Missions/Textures/1 study new glow l";
        public const string LearningAccelGlowRight = "Objects/Missions/Textures/1 study new glow r";
        public const string LearningArrowPointUp = "Objects/Missions/Textures/arrow point up";
        public const string LearningArrows = "Textures/ggui udlr";
        /// <summary>
        /// These learning_ paths use underscores where the earlier ones use spaces; the exact
        /// spelling of each asset name has to be kept in the string.
        /// </summary>
        public const string LearningWSMLeftMRight = "Textures/learning_forw_back_left_right";
        public const string LearningWSMLeftMRightGlowW = "Textures/learning_forw_back_left_right_glow_w";
        public const string LearningWSMLeftMRightGlowS = "Textures/learning_forw_back_left_right_glow_s";
        public const string LearningWSMLeftMRightGlowLeft = "Textures/learning_forw_back_left_right_glow_left";
        public const string LearningWSMLeftMRightGlowRight = "Textures/learning_forw_back_left_right_glow_right";
        public const string LearningMotionGetureFinger = "Textures/learning_motiongesture_finger";
        public const string LearningTextAreaBg = "Textures/learningBox";
        public const string LearningExitButton = "Textures/learning_exitbutton";
        public const string LearningNextButton = "Textures/learning_nextbutton";
        public const string LearningBackCameraArea = "Textures/learning_back_camera_area";
        public const string LearningADScrollUpDown = "Textures/learning_strafe_alt";
        public const string LearningADScrollUpDownGlowA = "Textures/learning_strafe_alt_glow_a";
        public const string LearningADScrollUpDownGlowD = "Textures/learning_strafe_alt_glow_d";
        public const string LearningADScrollUpDownGlowScrollup = "Textures/learning_strafe_alt_glow_scrollup";
        public const string LearningADScrollUpDownGlowScrolldown = "Textures/learning_strafe_alt_glow_scrolldown";
        public const string LearningKeyboardBullet = "Textures/learning_LMouse_les";
        public const string LearningKeyboardRocket = "Textures/learning_RMouse_les";
        public const string LearningKeyboardARocket = "Textures/learning_SMouse_Les";
    }
}
