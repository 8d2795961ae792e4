/*
 * Draws and drives the main menu with Unity's immediate-mode GUI: a row of navigation buttons, a
 * Local/Online pop-up over the Multiplayer button, a fuel tank with upgrade and refuel actions, a
 * buy-gold button, an online-player count, the logo, and tutorial and rating prompts. Awake resets
 * state and starts the start-up fade and camera turn. OnGui redraws everything on each GUI event.
 * Update advances two timers and polls the keyboard. Pressing a navigation button fades the other
 * buttons while the camera turns, and only when that timer runs out does ExitDialog switch
 * DialogsHelper.CurrentDialog. All state is static and shared between the outer class and the
 * nested MenuKeyboard, which moves a focus over the same buttons on non-mobile platforms.
 */
using System;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Device;
using Assets.Scripts.Localization;
using Assets.Scripts.World;
using Assets.Scripts.World.Players;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;
using ComplexityDegree = Irrelevant.Assets.Scripts.Menu.ComplexityDegree;
using Time = UnityEngine.Time;

namespace Assets.Scripts.GuiMenu
{
    public static class GuiMenuMain
    {
        /// <summary>
        /// Set by MenuKeyboard.CheckEnterKey, which clears it at the start of every poll, so it
        /// reads true only during the Update in which Return or keypad Enter was released. On
        /// mobile OSes the poll is skipped, so it keeps its last value.
        /// </summary>
        public static bool IsEnterKeyPressed;
        /// <summary>
        /// Passed unchanged as the third argument to every camera-rotation call in this class.
        /// </summary>
        private const float MainCameraAgle = 0.0f;
        /// <summary>
        /// When true, ResetAnimationOnStartUp skips the logo animation. DoActionForNavigationButton
        /// sets it back to false whenever this menu hands over to another dialog, so a value set
        /// elsewhere lasts only until that hand-over.
        /// </summary>
        public static bool DontShowLogoAnimation;
        /// <summary>
        /// Seconds elapsed in the start-up fade. UpdateAnimation advances it and
        /// StopAnimationOnStartUp resets it to zero.
        /// </summary>
        private static float animatedProgressOnStartUpStartedSecondAgo;
        /// <summary>
        /// Seconds elapsed since a navigation button started the exit fade. It is zeroed when a
        /// button starts the fade and again in ExitDialog.
        /// </summary>
        private static float animatedProgressStartedSecondAgo;

        /// <summary>
        /// Both durations equal the DialogExit duration that CreateAnimationForExitDialog also
        /// gives the camera turn, so a fade and a camera turn started together run for the same
        /// time.
        /// </summary>
        private static readonly float AnimatedProgressMaxTimeInSeconds =
            AnimationManager.AnimationDuration.DialogExit;

        private static readonly float AnimatedProgressOnStartUpMaxTimeInSeconds =
            AnimationManager.AnimationDuration.DialogExit;

        /// <summary>
        /// Start-up fade progress, computed as elapsed divided by duration and clamped to 0..1. The
        /// clamp matters because UpdateAnimation lets the elapsed time pass the duration by up to
        /// one frame before stopping. With a 0.5 s duration, 0.2 s gives 0.4 and 0.6 s gives 1.
        /// </summary>
        private static float AnimatingOnStartUpPercentage
        {
            get
            {
                var v = animatedProgressOnStartUpStartedSecondAgo / AnimatedProgressOnStartUpMaxTimeInSeconds;
                if (v < 0)
                {
                    v = 0;
                }
                if (v > 1)
                {
                    v = 1;
                }
                return v;
            }
        }

        /// <summary>
        /// Same clamp for the exit fade. DrawButton uses 1 minus this value for the buttons that
        /// were not pressed, so they go from fully shown to hidden.
        /// </summary>
        private static float AnimatingPercentage
        {
            get
            {
                var v = animatedProgressStartedSecondAgo / AnimatedProgressMaxTimeInSeconds;
                if (v < 0)
                {
                    v = 0;
                }
                if (v > 1)
                {
                    v = 1;
                }
                return v;
            }
        }

        /// <summary>
        /// True while the Local/Online pop-up is drawn. Clicking Multiplayer toggles it, keyboard
        /// focus reaching or leaving the Multiplayer tab sets or clears it, and HideDropUps clears
        /// it.
        /// </summary>
        private static bool drawDropUpsLocalOnline;
        /// <summary>
        /// True from a press of any button other than Multiplayer or Exit until ExitDialog runs.
        /// While set, arrow keys and Enter are ignored and the buttons other than
        /// navigationButtonTypeToAnimate fade out.
        /// </summary>
        private static bool isAnimating;
        /// <summary>
        /// While true, buttons use the fade-in percentage, are never highlighted, and arrow keys
        /// are ignored; Enter is still read.
        /// </summary>
        private static bool isAnimatingOnStartUp = true;
        /// <summary>
        /// The button whose action ExitDialog performs. It is also recorded for Multiplayer clicks,
        /// which start no fade, so it only matters while isAnimating is set.
        /// </summary>
        private static NavigationButtonType navigationButtonTypeToAnimate;

        /// <summary>
        /// Resets the menu. It closes the fuel pop-out and the Local/Online pop-up, restarts the
        /// start-up fade, logo animation and camera turn, and puts keyboard focus back on Missions.
        /// </summary>
        public static void Awake()
        {
            ResetFuelPressed();
            HideDropUps();
            ResetAnimationOnStartUp();
            GuiMenuCameraHelper.StartRotation(GameDialog.MainMenu);
            MenuKeyboard.Awake();
        }

        public static void NavigationButtonPressed(object[] parameters)
        {
            // Unboxing to Int32 succeeds because every caller boxes a NavigationButtonType, whose
            // underlying type is int.
            var navigationButtonType = (NavigationButtonType)((Int32)parameters[0]);
            // Offline, Statistics does nothing; DrawButton also draws it at half opacity in that
            // case.
            if (navigationButtonType == NavigationButtonType.TopScores && !NetworkManager.IsInternetAvailable)
            {
                return;
            }

            // Closes the fuel pop-out and moves keyboard focus to the pressed button, so a mouse
            // click and the arrow keys continue from the same place.
            ResetFuelPressed();
            MenuKeyboard.SetCurrentTabButton(navigationButtonType);
            // Exit only shows a confirmation whose accept handler quits the application. It does
            // not update navigationButtonTypeToAnimate.
            if (navigationButtonType == NavigationButtonType.Exit)
            {
                AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation),
                    LocalizationManager.ToLocalizedString(LocalizationKey.WantToExit), true,
                    delegate
                        {
                            Application.Quit();
                        }, null, null, null, false, 0, true);
            }
            else
            {
                if (navigationButtonType == NavigationButtonType.Multiplayer)
                {
                    // Multiplayer opens no dialog here; the choice is made in the pop-up that
                    // DrawDropUps draws.
                    OnMultiplayerClick();
                }
                else
                {
                    // Starts the exit fade from zero. UpdateAnimation counts it up to
                    // AnimatedProgressMaxTimeInSeconds and then calls ExitDialog, which is where
                    // the dialog actually changes.
                    HideDropUps();
                    isAnimating = true;
                    animatedProgressStartedSecondAgo = 0;
                    CreateAnimationForExitDialog(navigationButtonType);
                }

                navigationButtonTypeToAnimate = navigationButtonType;
            }
        }

        /// <summary>
        /// Draws only on Android; other platforms get no logo. Lite and Hd have their own textures,
        /// and every other version type uses MenuLogo. The logo's top-left corner is at (8, 73) in
        /// scaled layout units.
        /// </summary>
        private static void DrawLogo()
        {
            if (Version.IsAndroid)
            {
                Texture logoTextture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                switch (Profile.ProfileData.EffectiveVersionType)
                {
                    case VersionType.Lite:
                        logoTextture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoLite"];
                        break;
                    case VersionType.Default:
                        logoTextture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                    case VersionType.Pro:
                        logoTextture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                    case VersionType.Hd:
                        logoTextture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoHd"];
                        break;
                    default:
                        logoTextture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                }

                var logoLeftPixels = 8;
                var logoTopPixels = 73;
                var logoPosition = RectHelper.CreateScaledRect(ScaleType.ScalePosition, logoLeftPixels, logoTopPixels,
                    logoTextture.width, logoTextture.height);
                GUI.DrawTexture(logoPosition, logoTextture);
            }
        }

        /// <summary>
        /// With no pilots, this pass only redirects to Profile and draws nothing. Without
        /// helicopters, it requests Shop but still draws the rest of the menu in this pass, leaving
        /// out Missions and Multiplayer. Later IMGUI draws cover earlier ones, so chat messages and
        /// the logo appear above the buttons and the fuel tank.
        /// </summary>
        public static void OnGui()
        {
            if (Profile.NoPilots)
            {
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Profile);
            }
            else
            {
                if (Profile.Pilot.NoHelicopters)
                {
                    Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Shop);
                }

                // On desktop the reference width is widened to 1120 only while the buttons and
                // pop-up are drawn. The 960 below is assigned on every platform.
                if (!Version.IsMobileOs)
                {
                    DeviceMultipliers.DefaultWidth = 1120;
                }

                // Each button keeps a fixed index, and the indexes are not renumbered when
                // Campaign, Multiplayer or Exit are skipped.
                DrawButton(NavigationButtonType.Profile, 0);
                DrawButton(NavigationButtonType.Hangar, 1);
                if (!Profile.Pilot.NoHelicopters)
                {
                    DrawButton(NavigationButtonType.Campaign, 2);
                    DrawButton(NavigationButtonType.Multiplayer, 3);
                }
                DrawButton(NavigationButtonType.Options, 4);
                DrawButton(NavigationButtonType.TopScores, 5);
                if (!Version.IsMobileOs)
                {
                    DrawButton(NavigationButtonType.Exit, 6);
                }

                DrawDropUps();
                DeviceMultipliers.DefaultWidth = 960;

                // Both prompts are re-checked on every GUI pass while their conditions hold. The
                // rating prompt is checked only on mobile OSes.
                SuggestLearningMission();
                if (Version.IsMobileOs)
                {
                    SuggestRate();
                }

                DrawOnlineUsersCount();
                DrawFuelTank();
                if (!Version.IsPc)
                {
                    // The buy-gold button is shown on every non-PC platform, with its top at 50.
                    DrawMoneyButton(LocalizationManager.ToLocalizedString(LocalizationKey.GetMore), 50);
                }

                GuiMenuMainMenuChat.DrawMessagesOnTheScreen();
                DrawLogo();
                MenuKeyboard.OnGui();
            }
        }

        /// <summary>
        /// Runs each frame. The exit and start-up timers advance first, so ExitDialog can run
        /// before the keyboard is polled in the same frame.
        /// </summary>
        public static void Update()
        {
            UpdateAnimation();
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.RotateHelicopterTouch.UpdateTouchForRotation();
            MenuKeyboard.Update();
        }

        /// <summary>
        /// Hides the logo animation and turns the camera toward the dialog the button leads to,
        /// over the DialogExit duration. For Hangar the camera always heads to the Helicopter
        /// dialog, even when DoActionForNavigationButton later picks Shop.
        /// </summary>
        private static void CreateAnimationForExitDialog(NavigationButtonType navigationButtonType)
        {
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Animation.HideLogoAnimation();
            GuiMenuCameraHelper.AnimateCameraRotationTo(GetGameDialogForNavigationButtonType(navigationButtonType),
                AnimationManager.AnimationDuration.DialogExit, MainCameraAgle);
        }

        /// <summary>
        /// The start-up turn ends at the main-menu angle. If the camera is already within 0.1
        /// degrees of it, the turn starts 5 degrees past it so there is still visible movement;
        /// otherwise it starts from the current yaw. With a final angle of 30, a yaw of 30.05
        /// starts at 35, and a yaw of 80 starts at 80.
        /// </summary>
        private static void CreateCameraRotationAnimationForStartUp()
        {
            var startDegree = -5.0f;
            var finalDegree = GuiMenuCameraHelper.GetInitialCameraRotationInDegreesForMenu(GameDialog.MainMenu);
            var delta = 0.1f;
            var startDegreeTemp = Mathf.Abs(finalDegree - GuiMenuManager.Instance.CameraObject.transform.rotation.eulerAngles.y) < delta ? finalDegree - startDegree : GuiMenuManager.Instance.CameraObject.transform.rotation.eulerAngles.y;
            GuiMenuCameraHelper.AnimateCameraRotation(startDegreeTemp, finalDegree, MainCameraAgle, AnimatedProgressOnStartUpMaxTimeInSeconds);
        }

        /// <summary>
        /// Reached only from ExitDialog, after the fade. Hangar leads to Shop when the pilot owns
        /// no helicopters. Multiplayer changes no dialog but still clears DontShowLogoAnimation and
        /// calls AwakeDialog. Exit and None throw ArgumentException.
        /// </summary>
        private static void DoActionForNavigationButton(NavigationButtonType navigationButtonType)
        {
            switch (navigationButtonType)
            {
                case NavigationButtonType.Campaign:
                    DialogsHelper.CurrentDialog = GameDialog.ChooseMission;
                    break;
                case NavigationButtonType.Multiplayer:
                    break;
                case NavigationButtonType.Hangar:
                    if (Profile.Pilot.HelicoptersCount > 0)
                    {
                        DialogsHelper.CurrentDialog = GameDialog.Helicopter;
                    }
                    else
                    {
                        DialogsHelper.CurrentDialog = GameDialog.Shop;
                    }
                    break;
                case NavigationButtonType.Shop:
                    DialogsHelper.CurrentDialog = GameDialog.Shop;
                    break;
                case NavigationButtonType.Profile:
                    DialogsHelper.CurrentDialog = GameDialog.Profile;
                    break;
                case NavigationButtonType.Options:
                    DialogsHelper.CurrentDialog = GameDialog.Settings;
                    break;
                case NavigationButtonType.TopScores:
                    DialogsHelper.CurrentDialog = GameDialog.TopScores;
                    break;
                default:
                    throw new ArgumentException("Navigation button {0} is not supported.",
                        navigationButtonType.ToString());
            }

            DontShowLogoAnimation = false;
            // Runs after CurrentDialog has been assigned above.
            GuiMenuManager.Instance.AwakeDialog();
        }

        /// <summary>
        /// Computes each button's opacity and highlight on every GUI pass. Opacity is the fade-in
        /// progress during start-up; during an exit fade, every unpressed button gets 1 minus the
        /// exit progress, which overrides the start-up value. Offline Statistics is then halved.
        /// Example: 30% into an exit fade, the other buttons get 0.7 and offline Statistics gets
        /// 0.35.
        /// </summary>
        private static void DrawButton(NavigationButtonType navigationButtonType, int index)
        {
            var texture = GetTextureForNavigationButton(navigationButtonType);
            var label = GetLabelForNavigationButton(navigationButtonType);
            var percentage = 1f;
            if (isAnimatingOnStartUp)
            {
                percentage = AnimatingOnStartUpPercentage;
            }
            if (isAnimating && navigationButtonTypeToAnimate != navigationButtonType)
            {
                percentage = 1f - AnimatingPercentage;
            }

            if (navigationButtonType == NavigationButtonType.TopScores && !NetworkManager.IsInternetAvailable)
            {
                percentage *= 0.5f;
            }

            // Highlighted when it is the pressed button, when it is Multiplayer with the pop-up
            // open, or on desktop when it has keyboard focus; never during the start-up fade.
            var animated =
                (isAnimating && navigationButtonTypeToAnimate == navigationButtonType) ||
                (drawDropUpsLocalOnline && navigationButtonType == NavigationButtonType.Multiplayer);
            animated = animated ||
                       (navigationButtonType == MenuKeyboard.CurrentNavigationButtonType && !Version.IsMobileOs);
            animated = animated && !isAnimatingOnStartUp;
            var color = isAnimating;
            // The click delegate forwards the boxed button type in the object array to
            // NavigationButtonPressed. isAnimating is passed negated.
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(texture, label,
                delegate(object[] o)
                {
                    NavigationButtonPressed(o);
                }, new object[] { navigationButtonType }, index, 6, animated, false, !color, percentage, false);
        }

        /// <summary>
        /// Draws Local and Online only while the pop-up is open. On desktop, when the keyboard
        /// cursor is on the pop-up, the On texture marks the selection: Local when isOnlineSelected
        /// is false, Online when it is true. Mobile always uses the plain textures. Index 3 matches
        /// the Multiplayer button, and only Online also receives NetworkManager.CanJoinMultiplayer.
        /// </summary>
        private static void DrawDropUps()
        {
            if (drawDropUpsLocalOnline)
            {
                var caption = LocalizationManager.ToLocalizedString(LocalizationKey.Local);
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawDropUp(
                    delegate
                    {
                        OnLocalClick();
                    },
                    !Version.IsMobileOs && isCursorOnDropUps && !isOnlineSelected
                        ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonRightOn"]
                        : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonRight"],
                    GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLocal"], caption, false, 3, 6);
                caption = LocalizationManager.ToLocalizedString(LocalizationKey.Online);
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawDropUp(
                    delegate
                    {
                        OnOnlineClick();
                    },
                    !Version.IsMobileOs && isCursorOnDropUps && isOnlineSelected
                        ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNoOn"]
                        : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonNo"],
                    GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuOnline"], caption, true, 3, 6,
                    NetworkManager.CanJoinMultiplayer);
            }
        }

        /// <summary>
        /// On iOS the button is hidden until StoreKit reports at least one product; other platforms
        /// always show it. The icon's right edge sits at 955. The label rectangle below it is 400
        /// wider and starts 200 further left, so both share a centre: with icon width w, the label
        /// spans from 955−w−200 and is centred at 955−w/2. Both rectangles call OnBuyMoneyClick, so
        /// the label is clickable too.
        /// </summary>
        private static void DrawMoneyButton(string label, int top)
        {
            var right = 955;
            if (StoreKitManager.StoreKitProducts.Count > 0 || !Version.IsIOs)
            {
                var moneyButtonTexture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuBuyGold3"];
                var moneyButtonRectangle = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                    right - moneyButtonTexture.width, top, moneyButtonTexture.width, moneyButtonTexture.height, 960,
                    top);
                GUI.DrawTexture(moneyButtonRectangle, moneyButtonTexture);
                ButtonHelper.Button(moneyButtonRectangle, OnBuyMoneyClick);
                moneyButtonRectangle = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                    right - moneyButtonTexture.width - 200, top + moneyButtonTexture.height,
                    moneyButtonTexture.width + 400,
                    moneyButtonTexture.height, 960, top);
                var alternativeLabelStyle = StyleHelper.LabelStyle;
                alternativeLabelStyle.normal.textColor = ColorHelper.LightGreyColor;
                alternativeLabelStyle.alignment = TextAnchor.UpperCenter;
                LabelHelper.GuiLabel(moneyButtonRectangle, label, alternativeLabelStyle);
                ButtonHelper.Button(moneyButtonRectangle, OnBuyMoneyClick);
            }
        }

        /// <summary>
        /// Shown only when NetworkManager.CanJoinMultiplayer is true. The number is the sum of the
        /// network and chat counts, drawn in orange at (20, 4). The localized caption follows in
        /// dark blue, offset by the measured width of the number and 2 units higher. One style
        /// object is reused and only its colour changes between the two labels.
        /// </summary>
        private static void DrawOnlineUsersCount()
        {
            if (NetworkManager.CanJoinMultiplayer)
            {
                FontHelper.SetFontSize(FontSize.Pt30);
                var count = NetworkManager.OnlineUsersCount + ChatManager.OnlineUsersCount;
                var onlineUsersWidthString = count.ToString();
                int left = 20;
                int up = 2;
                var positionNumbers = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, left, up + 2, 960, 200, 0, 0);
                var labelStyleNumbers = StyleHelper.LabelStyle;
                labelStyleNumbers.alignment = TextAnchor.UpperLeft;
                labelStyleNumbers.normal.textColor = ColorHelper.OrangeColor;
                LabelHelper.GuiLabel(positionNumbers, onlineUsersWidthString, labelStyleNumbers);
                var stringWidth = StyleHelper.GetStringWidth(onlineUsersWidthString, labelStyleNumbers);
                var positionText = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, left + stringWidth, up, 960, 200, 0, 0);
                labelStyleNumbers.normal.textColor = ColorHelper.DarkBlueColor;
                LabelHelper.GuiLabel(positionText, LocalizationManager.ToLocalizedString(LocalizationKey.PlayersOnline),
                    labelStyleNumbers);
            }
        }

        /// <summary>
        /// Reached from UpdateAnimation on the first frame the exit timer exceeds its duration. It
        /// stops the fade before performing the recorded button's action.
        /// </summary>
        private static void ExitDialog()
        {
            isAnimating = false;
            animatedProgressStartedSecondAgo = 0;
            DoActionForNavigationButton(navigationButtonTypeToAnimate);
        }

        /// <summary>
        /// Used only to pick the camera target. Exit, Shop and None throw.
        /// </summary>
        private static GameDialog GetGameDialogForNavigationButtonType(NavigationButtonType navigationButtonType)
        {
            GameDialog gameDialogToReturn;
            switch (navigationButtonType)
            {
                case NavigationButtonType.Campaign:
                    gameDialogToReturn = GameDialog.ChooseMission;
                    break;
                case NavigationButtonType.Multiplayer:
                    gameDialogToReturn = GameDialog.Multiplayer;
                    break;
                case NavigationButtonType.Hangar:
                    gameDialogToReturn = GameDialog.Helicopter;
                    break;
                case NavigationButtonType.Profile:
                    gameDialogToReturn = GameDialog.Profile;
                    break;
                case NavigationButtonType.Options:
                    gameDialogToReturn = GameDialog.Settings;
                    break;
                case NavigationButtonType.TopScores:
                    gameDialogToReturn = GameDialog.TopScores;
                    break;
                default:
                    throw new ArgumentException("Navigation button {0} is not supported.",
                        navigationButtonType.ToString());
            }
            return gameDialogToReturn;
        }

        /// <summary>
        /// Campaign is labelled Missions and TopScores is labelled Statistics. Shop and None throw,
        /// so DrawButton must never receive them.
        /// </summary>
        private static string GetLabelForNavigationButton(NavigationButtonType navigationButtonType)
        {
            string labelToReturn;
            switch (navigationButtonType)
            {
                case NavigationButtonType.Campaign:
                    labelToReturn = LocalizationManager.ToLocalizedString(LocalizationKey.Missions);
                    break;
                case NavigationButtonType.Multiplayer:
                    labelToReturn = LocalizationManager.ToLocalizedString(LocalizationKey.Multiplayer);
                    break;
                case NavigationButtonType.Hangar:
                    labelToReturn = LocalizationManager.ToLocalizedString(LocalizationKey.Hangar);
                    break;
                case NavigationButtonType.Profile:
                    labelToReturn = LocalizationManager.ToLocalizedString(LocalizationKey.Profile);
                    break;
                case NavigationButtonType.Options:
                    labelToReturn = LocalizationManager.ToLocalizedString(LocalizationKey.Options);
                    break;
                case NavigationButtonType.TopScores:
                    labelToReturn = LocalizationManager.ToLocalizedString(LocalizationKey.Statistics);
                    break;
                case NavigationButtonType.Exit:
                    labelToReturn = LocalizationManager.ToLocalizedString(LocalizationKey.Quit);
                    break;
                default:
                    throw new ArgumentException("Navigation button {0} is not supported.",
                        navigationButtonType.ToString());
            }
            return labelToReturn;
        }

        /// <summary>
        /// The Options and Statistics icons come from CommonGameObject's MenuAndGameTextures; the
        /// others come from the menu's own MainMenuTextures. Shop and None throw.
        /// </summary>
        private static Texture GetTextureForNavigationButton(NavigationButtonType navigationButtonType)
        {
            Texture textureToReturn;
            switch (navigationButtonType)
            {
                case NavigationButtonType.Campaign:
                    textureToReturn = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconCompaign"];
                    break;
                case NavigationButtonType.Multiplayer:
                    textureToReturn = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconMultiplayer"];
                    break;
                case NavigationButtonType.Hangar:
                    textureToReturn = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconHangar"];
                    break;
                case NavigationButtonType.Profile:
                    textureToReturn = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconProfile"];
                    break;
                case NavigationButtonType.Options:
                    textureToReturn = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconOptions"];
                    break;
                case NavigationButtonType.TopScores:
                    textureToReturn = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconStatistics"];
                    break;
                case NavigationButtonType.Exit:
                    textureToReturn = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconExit"];
                    break;
                default:
                    throw new ArgumentException("Navigation button {0} is not supported.",
                        navigationButtonType.ToString());
            }
            return textureToReturn;
        }

        /// <summary>
        /// Only closes the pop-up. The keyboard cursor flags isCursorOnDropUps and isOnlineSelected
        /// keep their values.
        /// </summary>
        private static void HideDropUps()
        {
            drawDropUpsLocalOnline = false;
        }

        /// <summary>
        /// Both rectangles drawn by DrawMoneyButton lead here, opening the Purchase dialog.
        /// </summary>
        private static void OnBuyMoneyClick()
        {
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Click.OnNextDialogClick(new object[] { GameDialog.Purchase, 0.3f });
        }


        /// <summary>
        /// Closes the pop-up and loads the free-fly training mission.
        /// </summary>
        private static void OnLocalClick()
        {
            HideDropUps();
            PlayerFactory.Instance.LoadTraining(new MissionDescriptionTrainingFreeFly());
        }

        /// <summary>
        /// Toggles, so a second click on Multiplayer closes the pop-up.
        /// </summary>
        private static void OnMultiplayerClick()
        {
            drawDropUpsLocalOnline = !drawDropUpsLocalOnline;
        }

        /// <summary>
        /// Joins only when UpdatePath is null or empty. Otherwise it shows an alert whose accept
        /// handler, OnUpdateClick, opens that path.
        /// </summary>
        private static void OnOnlineClick()
        {
            HideDropUps();
            if (String.IsNullOrEmpty(NetworkManager.UpdatePath))
            {
                NetworkManager.JoinGame(true, false);
            }
            else
            {
                AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.NewVersionAvailable),
                    LocalizationManager.ToLocalizedString(LocalizationKey.UpdateToEnterMultiplayer), true,
                    OnUpdateClick);
            }
        }

        /// <summary>
        /// Records the prompt as answered. SuggestRate adds 12 hours to the stored time, which here
        /// is 30 days ahead, so the next prompt comes no sooner than 30 days and 12 hours later.
        /// Accepting at noon on day 1 allows the next prompt after midnight after day 31.
        /// </summary>
        private static void OnRateClick(object[] objects)
        {
            Profile.ProfileData.RateSuggestionShowedVersion = "4.3";
            // Stored with the current culture's format and parsed the same way by SuggestRate. A
            // value that fails to parse counts as expired.
            Profile.ProfileData.RateSuggestionShowedLastTime = (DateTime.Now + new TimeSpan(30, 0, 0, 0)).ToString();
            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Click.GoToRateApplicationPage();
        }

        private static void OnRateRefuseClick(object[] objects)
        {
            Profile.ProfileData.RateSuggestionShowedVersion = "4.3";
            // Refusing stores the current time, so the prompt may return after 12 hours.
            Profile.ProfileData.RateSuggestionShowedLastTime = DateTime.Now.ToString();
        }

        /// <summary>
        /// Saves the profile before OpenURL hands off to UpdatePath.
        /// </summary>
        private static void OnUpdateClick(object[] objects)
        {
            PlayerProfileHelper.StoreProfile(new object[] {false});
            Application.OpenURL(NetworkManager.UpdatePath);
        }

        /// <summary>
        /// Marks the tutorial completed at Easy, the same key and degree SuggestLearningMission
        /// checks, so declining stops the prompt.
        /// </summary>
        private static void RefuseLearningMission(object[] objects)
        {
            MissionDescriptionBase learningMissionDescription = new MissionDescriptionTutorial();
            MissionHelper.SetMissionCompleted(learningMissionDescription.Key, ComplexityDegree.Easy);
        }

        /// <summary>
        /// The elapsed time is not reset here. StopAnimationOnStartUp zeroes it when a fade ends,
        /// so the fade starts from the beginning only if the previous one ran to its end.
        /// </summary>
        private static void ResetAnimationOnStartUp()
        {
            isAnimatingOnStartUp = true;
            if (!DontShowLogoAnimation)
            {
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Animation.ShowLogoAnimation();
            }
            CreateCameraRotationAnimationForStartUp();
        }

        /// <summary>
        /// Loads the tutorial at Easy, the degree SuggestLearningMission checks for completion.
        /// </summary>
        private static void StartLearningMission(object[] objects)
        {
            var learningMissionDescription = new MissionDescriptionTutorial();
            learningMissionDescription.ComplexityDegree = ComplexityDegree.Easy;
            PlayerFactory.Instance.LoadTraining(learningMissionDescription);
        }

        /// <summary>
        /// Zeroes the timer so the next start-up fade begins at 0.
        /// </summary>
        private static void StopAnimationOnStartUp()
        {
            isAnimatingOnStartUp = false;
            animatedProgressOnStartUpStartedSecondAgo = 0;
        }

        /// <summary>
        /// Adds the tutorial prompt on every GUI pass until the tutorial is recorded as completed
        /// at Easy, which RefuseLearningMission also does.
        /// </summary>
        private static void SuggestLearningMission()
        {
            if (!MissionHelper.IsMissionCompleted(new MissionDescriptionTutorial().Key, ComplexityDegree.Easy))
            {
                AlertHelper.AddAlert(new MissionDescriptionTutorial().ShortName,
                    LocalizationManager.ToLocalizedString(LocalizationKey.StartLearningMission), true,
                    StartLearningMission, null, RefuseLearningMission, null, false, 10000000);
            }
        }

        /// <summary>
        /// Prompts only when experience exceeds half the minimum for SecondLieutenant and
        /// CommonGameObject reports a good game. It also needs one of three things: the stored time
        /// fails to parse, the stored time is more than 12 hours old, or the stored version differs
        /// from "4.3". After a refusal at 10:00, the earliest next prompt is just after 22:00.
        /// </summary>
        private static void SuggestRate()
        {
            if (Profile.Pilot.Experience > RankHelper.GetMinExperienceForRank(Rank.SecondLieutenant) / 2)
            {
                DateTime lastRateSuggestionShow;
                if (!DateTime.TryParse(Profile.ProfileData.RateSuggestionShowedLastTime, out lastRateSuggestionShow) ||
                    lastRateSuggestionShow + new TimeSpan(12, 0, 0) < DateTime.Now ||
                    Profile.ProfileData.RateSuggestionShowedVersion != "4.3")
                {
                    if (CommonGameObject.Instance.HasPlayedGoodGame)
                    {
                        AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Notification),
                            LocalizationManager.ToLocalizedString(LocalizationKey.RateTheGameOnAppStore), true,
                            OnRateClick, null, OnRateRefuseClick);
                    }
                }
            }
        }

        /// <summary>
        /// Each timer grows by Time.deltaTime while at or below its duration, and ends on the first
        /// frame after passing it. With 0.3 s frames and a 0.5 s duration, it reads 0.3, then 0.6,
        /// and the third frame ends it. The two timers are checked independently in the same call.
        /// </summary>
        private static void UpdateAnimation()
        {
            if (isAnimating)
            {
                if (animatedProgressStartedSecondAgo > AnimatedProgressMaxTimeInSeconds)
                {
                    ExitDialog();
                }
                else
                {
                    animatedProgressStartedSecondAgo += Time.deltaTime;
                }
            }

            if (isAnimatingOnStartUp)
            {
                if (animatedProgressOnStartUpStartedSecondAgo > AnimatedProgressOnStartUpMaxTimeInSeconds)
                {
                    StopAnimationOnStartUp();
                }
                else
                {
                    animatedProgressOnStartUpStartedSecondAgo += Time.deltaTime;
                }
            }
        }

        /// <summary>
        /// Drawn only while the fuel pop-out is open. Upgrade appears only while
        /// NeedToDrawFuelUpgradeButton is true, and Refuel always appears, with "cost above zero"
        /// passed as one of its flags. ColorHelper.ResetOpacity runs after both, whichever buttons
        /// were drawn.
        /// </summary>
        private static void DrawUpgradeRefuelButtons(int top, int left)
        {
            const int farRight = 960;
            var right = left;
            const int buttonHeight = 154;
            if (NeedToDrawFuelUpgradeButton())
            {
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawRightButtonsOnAnyWindow(
                    OnFuelUpgradeClick,
                    null,
                    LocalizationManager.ToLocalizedString(LocalizationKey.Upgrade), right, top, farRight, top, 0,
                    0, false, TextAnchor.UpperCenter, false, false, true, false, false);
            }

            Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawRightButtonsOnAnyWindow(OnRefuelClick, null,
                LocalizationManager.ToLocalizedString(LocalizationKey.Refuel), right, top, farRight, top,
                buttonHeight, 0, true, TextAnchor.UpperCenter, false, false,
                MoneyHelper.GetCostInGoldOfRefuel() > 0, false, false, false);

            ColorHelper.ResetOpacity();
        }

        private static bool NeedToDrawFuelUpgradeButton()
        {
            // Upgrade is offered while the maximum fuel level is below 4800.
            return Profile.Pilot.MaxFuelLevel < 4800;
        }

        /// <summary>
        /// Accept handler for the refuel confirmation in OnRefuelClick.
        /// </summary>
        private static void BuyFuel(object[] objects)
        {
            Profile.Pilot.Refuel();
        }

        /// <summary>
        /// Accept handler for the upgrade confirmation in OnFuelUpgradeClick.
        /// </summary>
        private static void BuyFuelUpgrade(object[] objects)
        {
            Profile.Pilot.UpgradeFuel();
        }

        /// <summary>
        /// Draws three stars stacked upward, 13 units apart: star 0 at top, star 1 at top−13, star
        /// 2 at top−26. Star i is filled when i is below the pilot's upgrade count, so a count of 2
        /// fills the lower two.
        /// </summary>
        private static void DrawFuelUpgrades(int left, int top)
        {
            var textureOn = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFuelStarOn"];
            var textureOff = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFuelStarOff"];
            var spaceY = 13;
            const int numberUpgrades = 3;
            for (var i = 0; i < numberUpgrades; i++)
            {
                var upgradeCount = Profile.Pilot.GetFuelUpdradeCount();
                var texture = i >= upgradeCount ? textureOff : textureOn;
                var position = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                    left, top - (i*spaceY), texture.width, texture.height);

                GUI.DrawTexture(position, texture);
            }
        }

        /// <summary>
        /// Whether the upgrade/refuel pop-out is open. A tank click toggles it. Either button
        /// handler, any navigation press and Awake clear it.
        /// </summary>
        private static bool fuelPressed;

        /// <summary>
        /// Draws the upgrade stars, the tank outline and its click area, a fill proportional to
        /// fuel, two right-aligned labels, and the pop-out buttons when open.
        /// </summary>
        public static void DrawFuelTank()
        {
            DrawFuelUpgrades(932 + 10, 426);
            var textureOuter = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFuelOuter"];
            var positionOuter = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 910, 400, textureOuter.width,
                textureOuter.height, 960, 400);

            GUI.DrawTexture(positionOuter, textureOuter);
            // The click area starts 100 units left of the tank and is 100 wider. It is 30 units
            // taller while the pop-out is closed.
            positionOuter = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 810, 400, 100 + textureOuter.width,
                textureOuter.height + (fuelPressed ? 0 : 30), 960, 400);
            ButtonHelper.Button(positionOuter, OnFuelTankClick);

            // The fill grows up from the bottom. If the outline is 106 high, height is 100; with
            // fuel 1200 of 4800 the fill is 25 high and starts at 403+75=478, so its bottom is at
            // 503.
            var height = textureOuter.height - 6;
            var textureInner = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuFuelInner"];
            var position = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 913,
                403 + Mathf.CeilToInt(height*(1f - (((float)Profile.Pilot.FuelLevel)/Profile.Pilot.MaxFuelLevel))), textureInner.width,
                (int) (height*(((float)Profile.Pilot.FuelLevel)/Profile.Pilot.MaxFuelLevel)), 960, 400);

            GUI.DrawTexture(position, textureInner);
            FontHelper.SetFontSize(FontSize.Pt24);
            var labelStyle = StyleHelper.LabelStyle;
            labelStyle.alignment = TextAnchor.UpperRight;
            labelStyle.normal.textColor = ColorHelper.OrangeColor;
            // Labels are right-aligned in a 500-wide box starting at 405, so their right edge is
            // at 905, just left of the tank at 910.
            position = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 405, 395, 500, 100, 960, 400);
            var text = LocalizationManager.ToLocalizedString(LocalizationKey.FuelForToday);
            LabelHelper.GuiLabel(position, text, labelStyle);
            labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
            position = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 405, 418, 500, 100, 960, 400);
            // Formats the fuel level with the hour-and-minute helper.
            text = MoneyHelper.GetFormattedTimeHourMinutesString(Profile.Pilot.FuelLevel, true);
            LabelHelper.GuiLabel(position, text, labelStyle);
            if(fuelPressed)
            {
                DrawUpgradeRefuelButtons(450, 600);
            }
        }

        private static void OnFuelTankClick()
        {
            fuelPressed = !fuelPressed;
        }

        /// <summary>
        /// The price is a fixed 400 gold, used both for the check and in the prompt. The upgrade
        /// happens only after confirmation, and the pop-out closes in every case.
        /// </summary>
        private static void OnFuelUpgradeClick(object[] objects)
        {
            if (Profile.Pilot.Gold >= 400)
            {
                AlertHelper.AddAlert(
                    LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation),
                    LocalizationManager.ToLocalizedString(LocalizationKey.WouldYouLikeToUpgradeFuelFor) +
                    MoneyHelper.GetFormattedMoneyString(400) + "?", true,
                    BuyFuelUpgrade, null, null, null, false, 0, true);
            }
            else
            {
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, 400 });
            }
            fuelPressed = false;
        }

        /// <summary>
        /// When the cost is zero or less, this only closes the pop-out. Otherwise
        /// GuiMenuManager.FillFuelAutomatically runs before the gold check, whether or not the
        /// player can pay, and the prompt shows the cost read before that call.
        /// </summary>
        private static void OnRefuelClick(object[] objects)
        {
            var costOfRefuel = MoneyHelper.GetCostInGoldOfRefuel();
            if (costOfRefuel > 0 )
            {
                GuiMenuManager.FillFuelAutomatically();
                var enoughMoney = Profile.Pilot.Gold >= costOfRefuel;
                if (enoughMoney)
                {
                    AlertHelper.AddAlert(
                        LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation),
                        LocalizationManager.ToLocalizedString(LocalizationKey.WouldYouLikeToRefuelFor) +
                        MoneyHelper.GetFormattedMoneyString(costOfRefuel) + "?", true, BuyFuel,
                        null, null, null, false, 0, true);
                }
                else
                {
                    Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, costOfRefuel });
                }
            }
            fuelPressed = false;
        }
        
        /// <summary>
        /// Closes the fuel pop-out; Awake and NavigationButtonPressed call it.
        /// </summary>
        public static void ResetFuelPressed()
        {
            fuelPressed = false;
        }

        /// <summary>
        /// Keyboard cursor state for the pop-up. Up on the Multiplayer tab sets isCursorOnDropUps
        /// and Down clears both fields. Left and Right set isOnlineSelected while the cursor is in
        /// the pop-up.
        /// </summary>
        private static bool isCursorOnDropUps;
        private static bool isOnlineSelected;

        /// <summary>
        /// Keyboard navigation for non-mobile platforms. Left and Right move focus through
        /// TabButtons in declaration order with wrap-around. Up and Down enter and leave the pop-up
        /// on the Multiplayer tab, and Enter activates the focused item. Arrow-key repeats are
        /// throttled by timeLeftToPressKey.
        /// </summary>
        static class MenuKeyboard
        {
            /// <summary>
            /// Cooldown after any accepted arrow key. Input.GetKey reports held keys, so holding an
            /// arrow repeats about four times a second.
            /// </summary>
            private const float TimeBeetweenPressingKeys = 0.25f;

            private static float timeLeftToPressKey;

            public static TabButtons CurrentTabButton { get; set; }

            private static bool CanPressKey
            {
                get
                {
                    // Arrow keys are accepted only when the cooldown has run out, neither fade is
                    // running, and no alert is shown.
                    return timeLeftToPressKey <= 0 && !isAnimating && !isAnimatingOnStartUp && !AlertHelper.IsActive;
                }
            }

            /// <summary>
            /// Maps the focused tab to its button type. Every declared TabButtons value has a case,
            /// so None comes back only for a value outside the enum.
            /// </summary>
            public static NavigationButtonType CurrentNavigationButtonType
            {
                get
                {
                    var navigationButtonTypeToReturn = NavigationButtonType.None;
                    switch (CurrentTabButton)
                    {
                        case TabButtons.Profile:
                            navigationButtonTypeToReturn = NavigationButtonType.Profile;
                            break;
                        case TabButtons.Hangar:
                            navigationButtonTypeToReturn = NavigationButtonType.Hangar;
                            break;
                        case TabButtons.Missions:
                            navigationButtonTypeToReturn = NavigationButtonType.Campaign;
                            break;
                        case TabButtons.Multiplayer:
                            navigationButtonTypeToReturn = NavigationButtonType.Multiplayer;
                            break;
                        case TabButtons.Settings:
                            navigationButtonTypeToReturn = NavigationButtonType.Options;
                            break;
                        case TabButtons.TopScores:
                            navigationButtonTypeToReturn = NavigationButtonType.TopScores;
                            break;
                        case TabButtons.Exit:
                            navigationButtonTypeToReturn = NavigationButtonType.Exit;
                            break;
                    }
                    return navigationButtonTypeToReturn;
                }
            }

            public static void Awake()
            {
                CurrentTabButton = TabButtons.Missions;
                isCursorOnDropUps = false;
                isOnlineSelected = false;
            }

            public static void OnGui()
            {
                if (!Version.IsMobileOs)
                {
                }
            }

            /// <summary>
            /// Order matters: an accepted arrow key sets the cooldown, so the checks after it fail
            /// in the same frame and at most one arrow key acts per frame. The cooldown then starts
            /// counting down in that same frame.
            /// </summary>
            public static void Update()
            {
                if (!Version.IsMobileOs)
                {
                    CheckLeftRightKeys();
                    CheckUpDownKeys();
                    CheckEnterKey();
                    UpdateTimeToPressKey();
                }
            }

            /// <summary>
            /// While focus is on Multiplayer with the cursor in the pop-up, Left and Right pick
            /// Local or Online instead of moving, so Down is needed before focus can leave.
            /// Otherwise Left from Missions (0) wraps to the last value, Hangar, and Right from
            /// Hangar wraps to Missions.
            /// </summary>
            private static void CheckLeftRightKeys()
            {
                if (IsKeyPressed(KeyCode.LeftArrow))
                {
                    if (CurrentTabButton == TabButtons.Multiplayer && isCursorOnDropUps)
                    {
                        isOnlineSelected = false;
                    }
                    else
                    {
                        if ((int) CurrentTabButton != 0)
                        {
                            CurrentTabButton = (TabButtons) ((int) CurrentTabButton - 1);
                        }
                        else
                        {
                            CurrentTabButton = (TabButtons) (Enum.GetValues(typeof (TabButtons)).Length - 1);
                        }
                        // Opens the pop-up when focus lands on Multiplayer and closes it on any
                        // other tab.
                        CheckCurrentTabButton();
                    }
                }
                if (IsKeyPressed(KeyCode.RightArrow))
                {
                    if (CurrentTabButton == TabButtons.Multiplayer && isCursorOnDropUps)
                    {
                        isOnlineSelected = true;
                    }
                    else
                    {
                        if ((int) CurrentTabButton != Enum.GetValues(typeof (TabButtons)).Length - 1)
                        {
                            CurrentTabButton = (TabButtons) ((int) CurrentTabButton + 1);
                        }
                        else
                        {
                            CurrentTabButton = TabButtons.Missions;
                        }
                        CheckCurrentTabButton();
                    }
                }
            }

            /// <summary>
            /// Up and Down act only on the Multiplayer tab. Down also resets the selection to
            /// Local.
            /// </summary>
            private static void CheckUpDownKeys()
            {
                if (CurrentTabButton == TabButtons.Multiplayer)
                {
                    if (IsKeyPressed(KeyCode.UpArrow))
                    {
                        isCursorOnDropUps = true;
                    }
                    if (IsKeyPressed(KeyCode.DownArrow))
                    {
                        isCursorOnDropUps = false;
                        isOnlineSelected = false;
                    }
                }
            }

            /// <summary>
            /// GetKeyUp fires once per release and ignores the arrow-key cooldown. Enter is blocked
            /// by the exit fade and by alerts, but not by the start-up fade.
            /// </summary>
            private static void CheckEnterKey()
            {
                IsEnterKeyPressed = false;
                if (!isAnimating && !AlertHelper.IsActive)
                {
                    if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter))
                    {
                        IsEnterKeyPressed = true;
                        if (CurrentNavigationButtonType != NavigationButtonType.None)
                        {
                            CheckNavButtons();
                        }
                        else
                        {
                            CheckNotNavButtons();
                        }
                    }
                }
            }

            /// <summary>
            /// On Multiplayer, Enter acts only with the cursor in the pop-up, choosing Online or
            /// Local; otherwise it does nothing because the pop-up is already open. Every other tab
            /// forwards its boxed button type exactly as a mouse click does.
            /// </summary>
            private static void CheckNavButtons()
            {
                if (CurrentNavigationButtonType == NavigationButtonType.Multiplayer)
                {
                    if (isCursorOnDropUps)
                    {
                        if (isOnlineSelected)
                        {
                            OnOnlineClick();
                        }
                        else
                        {
                            OnLocalClick();
                        }
                    }
                }
                else
                {
                    NavigationButtonPressed(new object[] {CurrentNavigationButtonType});
                }
            }

            private static void CheckNotNavButtons()
            {
            }

            /// <summary>
            /// Counts the cooldown down by frame time and clamps it at zero.
            /// </summary>
            private static void UpdateTimeToPressKey()
            {
                if (timeLeftToPressKey > 0)
                {
                    timeLeftToPressKey -= Time.deltaTime;
                    if (timeLeftToPressKey < 0)
                    {
                        timeLeftToPressKey = 0;
                    }
                }
            }

            /// <summary>
            /// An accepted press restarts the cooldown, which also blocks the other arrow keys for
            /// the rest of this frame.
            /// </summary>
            private static bool IsKeyPressed(KeyCode keyCode)
            {
                var keyPressed = CanPressKey && Input.GetKey(keyCode);
                if (keyPressed)
                {
                    timeLeftToPressKey = TimeBeetweenPressingKeys;
                }
                return keyPressed;
            }

            private static void CheckCurrentTabButton()
            {
                if (CurrentTabButton == TabButtons.Multiplayer)
                {
                    drawDropUpsLocalOnline = true;
                }
                else
                {
                    drawDropUpsLocalOnline = false;
                }
            }

            /// <summary>
            /// The reverse of CurrentNavigationButtonType. Shop and None fall back to Missions.
            /// </summary>
            public static void SetCurrentTabButton(NavigationButtonType navigationButtonType)
            {
                var tabButtons = TabButtons.Missions;
                switch (navigationButtonType)
                {
                    case NavigationButtonType.Profile:
                        tabButtons = TabButtons.Profile;
                        break;
                    case NavigationButtonType.Hangar:
                        tabButtons = TabButtons.Hangar;
                        break;
                    case NavigationButtonType.Campaign:
                        tabButtons = TabButtons.Missions;
                        break;
                    case NavigationButtonType.Multiplayer:
                        tabButtons = TabButtons.Multiplayer;
                        break;
                    case NavigationButtonType.Options:
                        tabButtons = TabButtons.Settings;
                        break;
                    case NavigationButtonType.TopScores:
                        tabButtons = TabButtons.TopScores;
                        break;
                    case NavigationButtonType.Exit:
                        tabButtons = TabButtons.Exit;
                        break;
                }
                CurrentTabButton = tabButtons;
            }

            /// <summary>
            /// Declaration order is the arrow-key cycle order, and CheckLeftRightKeys relies on the
            /// values being 0 to 6 with no gaps. It differs from the on-screen order set by
            /// DrawButton's indexes.
            /// </summary>
            public enum TabButtons
            {
                Missions,
                Multiplayer,
                Settings,
                TopScores,
                Exit,
                Profile,
                Hangar
            }
        }

        /// <summary>
        /// Shop has no drawn button, and the label, texture and camera-target lookups reject it.
        /// </summary>
        public enum NavigationButtonType
        {
            Campaign,
            Multiplayer,
            Hangar,
            Shop,
            Profile,
            Options,
            TopScores,
            Exit,
            None
        }
    }
}
