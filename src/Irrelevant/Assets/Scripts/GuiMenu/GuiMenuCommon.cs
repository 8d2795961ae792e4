/*
 * Static immediate-mode GUI helpers for the game menus, built on Unity's GUI API. The nested
 * static classes split the work: Click creates a server and switches dialogs, Draw paints windows,
 * buttons, icons, sliders and statistics, and Hangar runs the helicopter purchase flow. Helicopter
 * shows a spinning preview model, RotateHelicopterTouch turns mouse or touch input into camera
 * motion, and SliderForIcons scrolls the icon strip. Most positions are given in a 960x640 design
 * space and turned into screen rectangles by RectHelper.CreateScaledRect. State lives in static
 * fields kept between frames: scroll positions and inertia, the hover-glow phase, cached label
 * widths, the loaded preview object and the purchase confirmation flag. Update advances rotor spin
 * and icon-strip scrolling by Time.deltaTime, so it belongs in a per-frame loop. Dialog switches
 * go through Click, which starts the camera move first and swaps the dialog after a delay.
 */
namespace Irrelevant.Assets.Scripts.GuiMenu {
    using System;
    using UnityEngine;

    using global::Assets.Resources.Objects.Helicopters.Scripts;
    using global::Assets.Resources.Objects.Helicopters.Scripts.Info;
    using global::Assets.Scripts.Device;
    using global::Assets.Scripts.Localization;
    using Irrelevant.Assets.Scripts.Utils.Network;
    using global::Assets.Scripts.World.Players.PilotData.Skins;
    using global::Assets.Scripts.World.Players.PilotData.UpgradeBonus;
    using Version = global::Version;


    public static class GuiMenuCommon {
        /// <summary>
        /// Builds the server description from the player's choices, registers it with
        /// NetworkManager, prepares the loading screen and then moves to the Multiplayer dialog.
        /// The loading-level fields are set after the server is created and before navigation
        /// starts.
        /// </summary>
        public static void CreateNewServer(bool isLocal) {
            // Every field is read from Options except OwnerExperience, which comes from the
            // current pilot profile at the moment of the call.
            var serverData = new ServerInformation {
                Name = Options.NewServerName,
                Map = Options.SelectedLevel,
                GameType = Options.GameType,
                RoundStake = Options.RoundStake,
                MaxConnections = Options.MaxPlayersWithoutServer,
                Password = Options.Password,
                OwnerExperience = Profile.Pilot.Experience,
                GameTime = Options.GameTime,
            };

            // isLocal picks the wrapper type, and both wrappers take the same data object. The
            // cast on the second branch gives the conditional expression a single type, which C#
            // requires.
            var serverInformation = isLocal
                ? new LocalServerInformation(serverData)
                : (ServerInformation)new OnlineServerInformation(serverData);
            NetworkManager.CreateServer(serverInformation);

            // LevelToLoad takes the selected map. Description is cleared to null so no text from
            // an earlier loading screen carries over.
            GuiMenuLoadingLevel.LevelToLoad = Options.SelectedLevel;
            GuiMenuLoadingLevel.Description = null;

            // Chat history is cleared and the multiplayer screen is flagged to request the server
            // list again. Navigation then runs with a delay of 0.
            Chat.ClearMessages();
            GuiMenuMultiplayer.ShouldRequestListOfServers = true;
            Click.OnNextDialogClick(GameDialog.Multiplayer, 0);
        }

        /// <summary>
        /// Per-frame hook that spins the preview helicopter's rotors and advances the icon strip's
        /// touch scrolling. Both steps scale by Time.deltaTime, so they only progress while this is
        /// called once per frame.
        /// </summary>
        public static void Update() {
            Helicopter.Update();
            SliderForIcons.Update();
        }

        public static class Animation {
            /// <summary>
            /// Picks the logo texture for the profile's effective version type and queues a logo
            /// animation that scales it from full size to zero. On Android the method returns after
            /// the texture lookup and queues nothing.
            /// </summary>
            public static void HideLogoAnimation() {
                Texture logo;
                // Lite and Hd have their own logo textures; Default, Pro and the default branch
                // share MenuLogo. ShowLogoAnimation repeats the same switch, so a new version type
                // has to be added in both places.
                switch (Profile.ProfileData.EffectiveVersionType) {
                    case VersionType.Lite:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoLite"];
                        break;
                    case VersionType.Default:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                    case VersionType.Pro:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                    case VersionType.Hd:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoHd"];
                        break;
                    default:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                }

                // Both delay arguments get 8, and timeStart equals timeEnd (73). The position
                // passed is (0, 0.3), and isCurrentAnimating is true here but false in
                // ShowLogoAnimation.
                const int delay = 8;
                const int timeStart = 73;
                const int timeEnd = timeStart;
                const float startScale = 1f;
                const float endScale = 0f;
                const float positionX = 0f;
                const float positionY = 0.3f;
                const bool isCurrentAnimating = true;

                // The Android check comes after the texture lookup, so the switch above still runs
                // on Android.
                if(Version.IsAndroid) {
                    return;
                }
                // Registers under AnimationType.Logo, the same type ShowLogoAnimation uses.
                AnimationManager.Add(AnimationType.Logo,
                                     new AnimationData(ScaleType.ScalePosition, logo, delay, delay, timeStart,
                                                       timeEnd, startScale, endScale, positionX, positionY,
                                                       isCurrentAnimating, true), true);
            }

            /// <summary>
            /// Counterpart to HideLogoAnimation. It uses the same texture choice but scales the
            /// logo from 0 to 1 at the centre position (0.5, 0.5) between times 50 and 73. It has
            /// no platform check, so it also runs on Android.
            /// </summary>
            public static void ShowLogoAnimation() {
                Texture logo;
                switch (Profile.ProfileData.EffectiveVersionType) {
                    case VersionType.Lite:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoLite"];
                        break;
                    case VersionType.Default:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                    case VersionType.Pro:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                    case VersionType.Hd:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogoHd"];
                        break;
                    default:
                        logo = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuLogo"];
                        break;
                }

                // The show ends at 73, the value HideLogoAnimation uses for both of its times.
                const int delay = 8;
                const int timeStart = 50;
                const int timeEnd = 73;
                const float startScale = 0f;
                const float endScale = 1f;
                const float positionX = 0.5f;
                const float positionY = 0.5f;
                const bool isCurrentAnimating = false;

                AnimationManager.Add(AnimationType.Logo,
                                     new AnimationData(ScaleType.ScalePosition, logo, delay, delay, timeStart,
                                                       timeEnd, startScale, endScale, positionX, positionY,
                                                       isCurrentAnimating, true), true);
            }

            /// <summary>
            /// Timing values for showing and hiding the helicopter full-name label and texture.
            /// Four of them are copies or sums of other fields, computed once by the static field
            /// initializers. Assigning a new value to a base field at runtime doesn't update the
            /// derived ones.
            /// </summary>
            public static class Consts {
                public static float HelicopterFullNameDelayLabelHide;
                public static float HelicopterFullNameDelayTextureShow;
                public static float HelicopterFullNameDelayLabelShow = HelicopterFullNameTimeTextureShow;
                public static float HelicopterFullNameDelayTextureHide = HelicopterFullNameTimeLabelHide;
                public static float HelicopterFullNameTimeHide =
                    HelicopterFullNameDelayTextureHide + HelicopterFullNameTimeTextureHide;
                public static float HelicopterFullNameTimeHideQuick = 0.3f;
                public static float HelicopterFullNameTimeLabelHide = 0.5f;
                public static float HelicopterFullNameTimeLabelShow = 0.5f;
                public static float HelicopterFullNameTimeShow =
                    HelicopterFullNameDelayLabelShow + HelicopterFullNameTimeLabelShow;
                public static float HelicopterFullNameTimeShowQuick = 0.3f;
                public static float HelicopterFullNameTimeTextureHide = 0.5f;
                public static float HelicopterFullNameTimeTextureShow = 0.5f;
            }
        }

        public static class Audio {
            /// <summary>
            /// Plays the menu click sound event through AudioManager.
            /// </summary>
            public static void OnClick() {
                AudioManager.Play(AudioEvent.MenuClick);
            }
        }

        public static class Click {
            /// <summary>
            /// The object[] parameter lets these handlers be passed as
            /// Delegates.DelegateWithManyParameters to ButtonHelper.Button, as DrawFaqButton,
            /// DrawFacebookButton and DrawSiteButton do; the argument isn't read. Each handler
            /// opens a fixed external page with Application.OpenURL.
            /// </summary>
            public static void GoToChaosSite(object[] objects) {
                Application.OpenURL("http://helicopter-game.example/");
            }

            public static void GoToChaosSiteFaq(object[] objects) {
                Application.OpenURL("http://helicopter-game.example/en/support/faq/");
            }

            public static void GoToChaosSiteSupport(object[] objects) {
                Application.OpenURL("http://helicopter-game.example/en/support/ask_question/");
            }

            public static void GoToFacebookGroup(object[] objects) {
                Application.OpenURL("http://www.facebook.com/groups/helicoptergame/");
            }

            /// <summary>
            /// Opens the page stored in Options.VersionSite; nothing happens when that value is
            /// null or empty.
            /// </summary>
            public static void GoToRateApplicationPage() {
                if (!string.IsNullOrEmpty(Options.VersionSite)) {
                    Application.OpenURL(Options.VersionSite);
                }
            }


            /// <summary>
            /// Convenience overload that wraps the delay in an object[]. Because the parameter is a
            /// float, the boxed value matches the (float) unboxing in the array overload.
            /// </summary>
            public static void OnBackClick(float delay) {
                OnBackClick(new object[] {delay});
            }

            /// <summary>
            /// Goes back one dialog. It hides the on-screen keyboard, stops the camera rotation and
            /// starts the camera turning toward the previous dialog over the dialog-exit duration.
            /// It then schedules GoBackDelayed after the delay, so the dialog stack is popped only
            /// after the camera has started moving. With no array the delay is 0. When an array is
            /// passed, its first element must be a boxed float, because unboxing a boxed int or
            /// double as float throws InvalidCastException.
            /// </summary>
            public static void OnBackClick(object[] parametersDelay = null) {
                IphoneKeyboardHelper.HideKeyboard();
                float delay = parametersDelay == null ? 0 : (float)parametersDelay[0];
                GuiMenuCameraHelper.StopRotation();
                GuiMenuCameraHelper.AnimateCameraRotationTo(DialogsHelper.PreviousDialog,
                                                            AnimationManager.AnimationDuration.DialogExit);

                DelayHelper.Add(delay, GoBackDelayed, null);
            }

            /// <summary>
            /// Convenience overload for callers that know the target dialog. The optional delay is
            /// declared as float, so the boxed value matches the (float) unboxing in the array
            /// overload; an int literal like 0 is converted before boxing.
            /// </summary>
            public static void OnNextDialogClick(GameDialog gameDialog, float delay = 0) {
                OnNextDialogClick(new object[] {gameDialog, delay});
            }

            /// <summary>
            /// Switches dialogs in two phases. Immediately, it hides the keyboard, stops camera
            /// rotation and starts the camera animating toward the target. After the delay,
            /// OnNextDialogClickDelayed makes the target current and wakes it. Callers that build
            /// the array themselves must put a GameDialog at index 0 and a boxed float at index 1,
            /// which is why GoToProfilePage passes 0.2f rather than 0.2.
            /// </summary>
            public static void OnNextDialogClick(object[] parameters) {
                IphoneKeyboardHelper.HideKeyboard();
                // The double cast unboxes index 0 as int, which the runtime allows for a boxed int
                // and for a boxed enum whose underlying type is int. The int is then converted to
                // GameDialog.
                var gameDialog = (GameDialog)(int)parameters[0];
                var delay = (float)parameters[1];
                GuiMenuCameraHelper.StopRotation();
                GuiMenuCameraHelper.AnimateCameraRotationTo(gameDialog, AnimationManager.AnimationDuration.DialogExit);

                // Only the target dialog is forwarded; the delayed handler reads it back from
                // index 0 with the same double cast.
                DelayHelper.Add(delay, OnNextDialogClickDelayed, new object[] {gameDialog});
            }

            /// <summary>
            /// Runs after the back delay: removes the top entry from DialogsHelper's dialog stack,
            /// then calls AwakeDialog for whichever dialog is now current.
            /// </summary>
            private static void GoBackDelayed(object[] parameters) {
                DialogsHelper.PopLastDialog();
                GuiMenuManager.Instance.AwakeDialog();
            }

            /// <summary>
            /// Runs after the forward delay. The assignment inside the argument sets CurrentDialog
            /// before StartRotation receives that value, and AwakeDialog follows. In this flow
            /// CurrentDialog changes here rather than at click time, so code reading it during the
            /// camera move still sees the old dialog.
            /// </summary>
            private static void OnNextDialogClickDelayed(object[] parameters) {
                GuiMenuCameraHelper.StartRotation(DialogsHelper.CurrentDialog = (GameDialog)(int)parameters[0]);
                GuiMenuManager.Instance.AwakeDialog();
            }
        }

        public static class Draw {
            /// <summary>
            /// Phase of the mouse-hover glow, kept between 0 and 1 by DrawIconHighlight. It is
            /// shared by whichever icon is under the mouse.
            /// </summary>
            private static float highlightAnimation;
            /// <summary>
            /// A single slider instance serves every DrawDescription call, so all description
            /// panels share one scroll position. ResetDescriptionScroll,
            /// SlideDescriptionSliderToTheBottom and UpdateDescriptionSlider act on this same
            /// instance.
            /// </summary>
            private static readonly GuiMenuSlider descriptionSlider = new GuiMenuSlider();
            private static int earnedMoneyAndXpLeftOffset = 20;
            /// <summary>
            /// Left start of the frags/deaths/crashes row on the big statistics card.
            /// DrawStatisticsItem reads it, then recentres it from the row's measured width for the
            /// next draw.
            /// </summary>
            private static int fragsAndDeathsLeftOffset = 20;
            /// <summary>
            /// Widths of the money group and the pilot name, measured on the previous draw.
            /// DrawPlayerStatusBarInfo places its click areas before it measures, so it uses these
            /// cached values and then updates them. 300 and 200 are the starting values used before
            /// the first measurement.
            /// </summary>
            private static int moneyWidth = 300;
            private static int pilotNameWidth = 200;
            

            /// <summary>
            /// Draws the left and right scroll arrows. An arrow whose fade flag is true is drawn at
            /// 0.3 opacity and gets no button. Otherwise a click calls OnArrowClick with that
            /// side's handler, its parameters, useSlide and the direction (false for left, true for
            /// right). The flags are passed by ref but only read here.
            /// </summary>
            public static void DrawArrows(Delegates.DelegateWithManyParameters onLeftClick, object[] parametersOnLeftClick,
                                          Delegates.DelegateWithManyParameters onRightClick,
                                          object[] parametersOnRightClick, bool useSlide, ref bool shouldFadeOutLeftArrow,
                                          ref bool shouldFadeOutRightArrow, int leftArrowLeft = 7, int rightArrowLeft = 890,
                                          int top = 519, int topNotScaleFrom = 514) {
                const float opacityWhenOut = 0.3f;

                Texture arrow = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuLeftArrow"];
                // The left arrow goes at (leftArrowLeft, top) with -1 and topNotScaleFrom as
                // anchors. The right arrow reuses the same top and anchors with its own texture
                // size.
                Rect arrowBounds = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftArrowLeft, top, arrow.width,
                                                               arrow.height, -1, topNotScaleFrom);
                if (!shouldFadeOutLeftArrow) {
                    ButtonHelper.Button(arrowBounds, OnArrowClick, new object[] {onLeftClick, parametersOnLeftClick, useSlide, false});
                }
                // Opacity goes back to 1 after each arrow so later drawing isn't left faded.
                ColorHelper.SetOpacity(shouldFadeOutLeftArrow ? opacityWhenOut : 1);
                GUI.DrawTexture(arrowBounds, arrow);
                ColorHelper.SetOpacity(1);

                arrow = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRightArrow"];
                arrowBounds = RectHelper.CreateScaledRect(ScaleType.ScalePosition, rightArrowLeft, top, arrow.width, arrow.height,
                                                          -1, topNotScaleFrom);
                if (!shouldFadeOutRightArrow) {
                    ButtonHelper.Button(arrowBounds, OnArrowClick, new object[] { onRightClick, parametersOnRightClick, useSlide, true });
                }
                ColorHelper.SetOpacity(shouldFadeOutRightArrow ? opacityWhenOut : 1);
                GUI.DrawTexture(arrowBounds, arrow);
                ColorHelper.SetOpacity(1);
            }

            /// <summary>
            /// Draws one joystick-axis binding control. An orange caption sits at top. A
            /// slider-background texture 37 units lower acts as a button calling onClick with
            /// parameters. The bound axis text, when not null, is centred 9 units into that
            /// background. The text is light grey while isActive and near white otherwise.
            /// </summary>
            public static void DrawAxisInput(int left, int top, string label, string text, bool isLong,
                                             Delegates.DelegateWithManyParameters onClick, object[] parameters,
                                             bool isActive) {
                int containerLeft = 0, containerTop = 0;
                int delta = 37, labelSpace = 10;
                FontHelper.SetFontSize(FontSize.Pt36);
                GUIStyle style = StyleHelper.LabelStyle;

                Texture texture = isLong
                                        ? CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuSliderBackBig"]
                                        : CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuSliderBack"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + containerLeft, top + delta + containerTop,
                                                        texture.width, texture.height, containerLeft, containerTop);
                GUI.DrawTexture(rect, texture);
                ButtonHelper.Button(rect, onClick, parameters);

                if (text != null) {
                    style.normal.textColor = !isActive ? ColorHelper.AlmostWhiteColor : ColorHelper.LightGreyColor;
                    style.alignment = TextAnchor.UpperCenter;
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + containerLeft,
                                                       top + 9 + delta + containerTop, texture.width,
                                                       texture.height, containerLeft, containerTop);
                    LabelHelper.GuiLabel(rect, text, style);
                }

                style.normal.textColor = ColorHelper.OrangeColor;
                style.alignment = TextAnchor.UpperLeft;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + labelSpace + containerLeft, top + containerTop,
                                                   500, 100, containerLeft, containerTop);
                LabelHelper.GuiLabel(rect, label, style);
            }

            /// <summary>
            /// Draws a large single-line text input, centred in the main window, with an orange
            /// caption above it. While unfocused it shows the value, or the hint when disabled, and
            /// the whole box is a button. While focused it shows a GUI.TextField limited to 14
            /// characters and forces keyboard focus onto it. The caller passes its stored focus
            /// flag and keeps the returned flag.
            /// </summary>
            public static bool DrawBigInput(int top, string label, ref string value, bool isUnderFocus,
                                            bool enabled = true, string hint = null) {
                int mainWindowWidth =
                    GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"].width;
                Texture texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuBigInput"];
                int width = texture.width;
                // Centres the input horizontally inside the main window texture. For example, a
                // 700-wide window and a 500-wide input give left = 100. Both rects then add
                // Consts.MainWindowSmallLeft on top of this.
                int left = (mainWindowWidth - width)/2;
                int pressedDelta = 35;
                int delta = 8;

                FontHelper.SetFontSize(FontSize.Pt36);
                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.OrangeColor;

                // Every rect here adds 59, the small window's top used by DrawMainWindowSmall, and
                // passes the small-window anchors.
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, (left + 20) + Consts.MainWindowSmallLeft,
                                                        top + 59, 500, 100, Consts.MainWindowSmallLeftNotScaleFrom,
                                                        Consts.MainWindowSmallTopNotScaleFrom);
                LabelHelper.GuiLabel(rect, label, style);

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + Consts.MainWindowSmallLeft, top + pressedDelta + 59,
                                                   texture.width, texture.height, Consts.MainWindowSmallLeftNotScaleFrom,
                                                   Consts.MainWindowSmallTopNotScaleFrom);

                GUI.DrawTexture(rect, texture);

                // When unfocused, the input area is a button whose callback sets isUnderFocus.
                // When focused, no button is added, so clicks reach the text field.
                if (!isUnderFocus) {
                    ButtonHelper.Button(rect, () => isUnderFocus = true);
                }

                style.normal.textColor = enabled ? ColorHelper.AlmostWhiteColor : ColorHelper.DarkGreyColor;
                style.alignment = TextAnchor.UpperCenter;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + Consts.MainWindowSmallLeft, top + pressedDelta + delta + 59,
                                                   texture.width, texture.height, Consts.MainWindowSmallLeftNotScaleFrom,
                                                   Consts.MainWindowSmallTopNotScaleFrom);

                // The control name lets GUI.FocusControl target this text field. Calling
                // FocusControl each time this runs keeps the keyboard on the field while it is
                // open.
                if (isUnderFocus) {
                    GUI.SetNextControlName("TEXTBOX");
                    // Cleans the text returned each draw: newline, carriage return and tab are
                    // removed, each non-overlapping double space becomes one space, and leading
                    // whitespace is trimmed. Because the result is cleaned again next draw, a run
                    // of four spaces becomes two on one draw and one on the next.
                    value = GUI.TextField(rect, value, 14, style).Replace("\n", string.Empty).Replace("\r", string.Empty)
                        .Replace("\t", string.Empty).Replace("  ", " ").TrimStart();
                    GUI.FocusControl("TEXTBOX");
                } else if (!enabled && hint != null) {
                    LabelHelper.GuiLabel(rect, hint, style);
                } else {
                    LabelHelper.GuiLabel(rect, value, style);
                }
                return isUnderFocus;
            }

            /// <summary>
            /// Draws the border strip across the full width at the bottom (y 604, with 640 as the
            /// top anchor). It also draws one at the top unless IsDrawingTopLine is false.
            /// </summary>
            public static void DrawBorderLine(bool IsDrawingTopLine = true) {
                Texture texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuBorder"];
                Rect rect;
                if (IsDrawingTopLine) {
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, 0, texture.width, texture.height,
                                                       -1, -1);
                    GUI.DrawTexture(rect, texture);
                }
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, 604, texture.width,
                                                   texture.height, -1, 640);
                GUI.DrawTexture(rect, texture);
            }

            /// <summary>
            /// Draws the wide button at the bottom centre of the screen. Each -1 default is a
            /// sentinel: the container anchor falls back to (480, 640), left centres the texture on
            /// x 480, and top puts the texture's bottom 5 units above 640. For example, a 300x60
            /// texture gives left 330 and top 575. The hit area reaches 10 units above and below
            /// the texture. When ButtonHelper.Button returns true, the pushed texture is drawn
            /// instead. A disabled button gets no hit area and a dark grey label.
            /// </summary>
            public static void DrawBottomCentralButton(string label, Delegates.DelegateWithManyParameters onClick,
                                                       int left = -1, int top = -1, int containerLeftParam = -1,
                                                       int containerTopParam = -1, bool enabled = true) {
                int containerLeft = containerLeftParam == -1
                                        ? 480
                                        : containerLeftParam;
                int containerTop = containerTopParam == -1
                                       ? 640
                                       : containerTopParam;

                Texture texture = CommonGameObject.Instance.MenuAndGameTextures[
                    "GUI/Textures/Menu3/MenuCentralButton"];
                if (left == -1) {
                    left = 480 - texture.width/2;
                }
                if (top == -1) {
                    top = 640 - texture.height - 5;
                }

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top - 10, texture.width, texture.height + 20,
                                                        containerLeft, containerTop);
                if (enabled) {
                    if (ButtonHelper.Button(rect, onClick, null)) {
                        texture = CommonGameObject.Instance.MenuAndGameTextures[
                            "GUI/Textures/Menu3/MenuCentralButtonPushed"];
                    }
                }

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texture.width, texture.height, containerLeft,
                                                   containerTop);
                GUI.DrawTexture(rect, texture);

                GUIStyle style = GuiMenuManager.Instance.LabelStyle;
                style.normal.textColor = enabled ? ColorHelper.AlmostWhiteColor : ColorHelper.DarkGreyColor;
                style.alignment = TextAnchor.UpperCenter;

                int width = texture.width;
                int x = left;
                int y = top + 7;
                FontHelper.SetFontSize(FontSize.Pt30);

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x, y, width, 100, containerLeft, containerTop);
                LabelHelper.GuiLabel(rect, label, style);
            }

            /// <summary>
            /// Draws one difficulty tile in a row: icon, label, selection border, click area and an
            /// optional completion mark. Tiles run left to right with left = windowLeft + 10 +
            /// (borderWidth + 30) * index; with a 150-wide border, index 2 sits 370 units right of
            /// windowLeft. opacity affects only the icon and label and is reset to 1 before the
            /// border is drawn.
            /// </summary>
            public static void DrawComplexityIcon(Texture icon, int windowLeft, int windowTop, string label,
                                                  Delegates.DelegateWithManyParameters onClick, object[] parameters,
                                                  int zeroBasedIndex, bool isSelected, bool isClickable = true,
                                                  float opacity = 1, bool isComplete = false) {
                ColorHelper.SetOpacity(opacity);
                int ComplexityWidth =
                    GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuComplexityBorder"].width;
                int ComplexityHeight =
                    GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuComplexityBorder"].height;
                int paddingLeft = 30;
                int left = windowLeft + 10 + (ComplexityWidth + paddingLeft)*zeroBasedIndex;
                int top = windowTop + 325;

                //draw icon
                int iconLeft = left + (ComplexityWidth - icon.width)/2;
                // The icon is centred horizontally in the tile and vertically within the tile
                // height minus 32. The label sits 65 units below the tile top, in a box 10 units
                // wider than the tile on each side.
                int iconTop = top + (ComplexityHeight - 32 - icon.height)/2;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, iconLeft, iconTop, icon.width, icon.height,
                                                        Consts.MainWindowSmallLeftNotScaleFrom,
                                                        Consts.MainWindowSmallTopNotScaleFrom);
                GUI.DrawTexture(rect, icon);

                //draw label
                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.AlmostWhiteColor;
                style.alignment = TextAnchor.UpperCenter;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - 10, top + 65, ComplexityWidth + 20,
                                                   ComplexityHeight, Consts.MainWindowSmallLeftNotScaleFrom,
                                                   Consts.MainWindowSmallTopNotScaleFrom);
                LabelHelper.GuiLabel(rect, label, style);
                ColorHelper.SetOpacity(1);

                //draw border with highlight
                Texture complexityBorder = GuiMenuManager.Instance.MainMenuTextures[
                    "GUI/Textures/Menu3/MenuComplexityBorder"];
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, complexityBorder.width,
                                                   complexityBorder.height, Consts.MainWindowSmallLeftNotScaleFrom,
                                                   Consts.MainWindowSmallTopNotScaleFrom);
                // Only the selected tile draws the border texture. The click area uses the
                // border's rect either way, so unselected tiles stay clickable when isClickable is
                // true.
                if (isSelected) {
                    GUI.DrawTexture(rect, complexityBorder);
                }
                if (isClickable) {
                    ButtonHelper.Button(rect, onClick, parameters);
                }

                // The completion mark starts half the border width minus 5 from the tile's left
                // edge. Its bottom sits 30 units below the tile top.
                if (isComplete) {
                    var flame = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuComplete"];
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + complexityBorder.width/2 - 5,
                                                       top - flame.height + 30, flame.width, flame.height,
                                                       Consts.MainWindowSmallLeftNotScaleFrom,
                                                       Consts.MainWindowSmallTopNotScaleFrom);
                    GUI.DrawTexture(rect, flame);
                }
            }

            /// <summary>
            /// Places the difficulty row in the small main window, whose top is 59.
            /// </summary>
            public static void DrawComplexityIconAtWindowSmall(Texture icon, string label,
                                                               Delegates.DelegateWithManyParameters onClick,
                                                               object[] parameters, int zeroBasedIndex, bool isSelected,
                                                               bool isClickable = true, float opacity = 1,
                                                               bool isComplete = false) {
                DrawComplexityIcon(icon, Consts.MainWindowSmallLeft, 59, label, onClick,
                                   parameters, zeroBasedIndex, isSelected, isClickable, opacity, isComplete);
            }

            /// <summary>
            /// Builds a confirmation box from the profile-item widgets: the profile background,
            /// line1 in the name slot (orange) and line2 in the first parameter slot (blue). The
            /// cancel button is optional; the OK button is always drawn. Default labels are
            /// localized Yes and No when yesNoButNotOkCancel is true, otherwise a literal "Ok" and
            /// localized Cancel. A non-empty okButtonName or cancelButtonName replaces the default.
            /// With needToHighlightButton set, isOkButtonSelected decides which of the two buttons
            /// is marked.
            /// </summary>
            public static void DrawConfirmation(Delegates.DelegateWithManyParameters onOkClick, object[] parametersOk,
                                                Delegates.DelegateWithManyParameters onCancelClick, object[] parametersCancel,
                                                string line1, string line2, bool yesNoButNotOkCancel, bool drawCancelButton,
                                                string okButtonName = null, string cancelButtonName = null,
                                                bool needToHighlightButton = false, bool isOkButtonSelected = false) {
                int windowLeft = Consts.MainWindowLeftNotScaleFrom;
                int windowTop = Consts.MainWindowTopNotScaleFrom;
                const int profileItemTopOffset = 130;
                const int profileItemLeftOffset = 230;
                const bool isJustBigger = true;
                var opacity = 1;

                FontHelper.SetFontSize(FontSize.Pt30);
                DrawProfileItemTexture(null, null, windowLeft, windowTop, profileItemTopOffset, profileItemLeftOffset, opacity);
                DrawProfilePilotName(line1, windowLeft, windowTop, profileItemTopOffset, profileItemLeftOffset, opacity, true);
                DrawProfileParameter(line2, null, windowLeft, windowTop,
                                     profileItemTopOffset + Consts.ProfileItemFirstParameterLeftOffset,
                                     profileItemLeftOffset, opacity, true);
                if (drawCancelButton) {
                    string cancelLabel = yesNoButNotOkCancel
                                             ? LocalizationManager.ToLocalizedString(LocalizationKey.No)
                                             : LocalizationManager.ToLocalizedString(LocalizationKey.Cancel);
                    if (!string.IsNullOrEmpty(cancelButtonName)) {
                        cancelLabel = cancelButtonName;
                    }
                    // Cancel uses the left-shaped button (isRight false) and OK the right-shaped
                    // one. Both pass windowLeft and windowTop as 0 with the window origin as the
                    // anchor, so the offsets act as absolute positions. isJustBigger arrives as
                    // createButtonAnyway.
                    DrawRightLeftButtonOnAnyWindow(onCancelClick, parametersCancel, cancelLabel, 0, 0, windowLeft, windowTop,
                                                   profileItemTopOffset + Consts.ProfileItemRightLeftButtonLeftOffset,
                                                   profileItemLeftOffset + 105, TextAnchor.UpperCenter, false, false,
                                                   true, isJustBigger, false,
                                                   needToHighlightButton && !isOkButtonSelected);
                }

                // The OK default is a literal string, while Yes, No and Cancel come from
                // LocalizationManager.
                string okLabel = yesNoButNotOkCancel
                                     ? LocalizationManager.ToLocalizedString(LocalizationKey.Yes)
                                     : "Ok";
                if (!string.IsNullOrEmpty(okButtonName)) {
                    okLabel = okButtonName;
                }
                DrawRightButtonOnAnyWindow(onOkClick, parametersOk, okLabel, 0, 0, windowLeft, windowTop,
                                           profileItemTopOffset + Consts.ProfileItemRightButtonLeftOffset,
                                           profileItemLeftOffset + 105, TextAnchor.UpperCenter, true,
                                           isJustBigger, false, needToHighlightButton && isOkButtonSelected);
            }

            /// <summary>
            /// Draws a scrollable text panel: a background sized to the text but capped at
            /// sliderHeight, a vertical slider holding the label and/or custom content, and a
            /// scrollbar on its right edge. Text height is measured in screen pixels and divided by
            /// SizeMultiplier to get design units. For example, with multiplier 2, text 900 pixels
            /// tall is 450 units; a 360-unit slider then scrolls and the background stops at 360
            /// plus borders.
            /// </summary>
            public static void DrawDescription(string label, int windowLeft, int windowTop,
                                               int containerLeftNotScaleFrom, int containerTopNotScaleFrom,
                                               FontSize fontSize, int sliderHeight,
                                               Delegates.DelegateWithoutParameters drawContent = null, int contentHeight = 0,
                                               int contentWidth = 0) {
                FontHelper.SetFontSize(fontSize);
                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.LightBlueColor;

                int defaultDescriptionWidth = 690;

                int descriptionWidth = defaultDescriptionWidth;
                if (label != null) {
                    descriptionWidth = (int)(style.CalcSize(StyleHelper.GuiContent(label)).x / DeviceMultipliers.SizeMultiplier);
                }
                if (descriptionWidth > defaultDescriptionWidth) {
                    descriptionWidth = defaultDescriptionWidth;
                }
                descriptionWidth = defaultDescriptionWidth;

                int descriptionHeight = sliderHeight;
                // Measured with CalcHeight at the 690-unit width converted to pixels, because the
                // style measures in screen pixels.
                if (label != null) {
                    descriptionHeight = (int)style.CalcHeight(StyleHelper.GuiContent(label), defaultDescriptionWidth * DeviceMultipliers.SizeMultiplier);
                }

                const int borderDelta = 5;
                // The ChooseMission dialog gets no vertical padding inside the background; other
                // dialogs get 5 units above and below.
                int locaLborderDelta = DialogsHelper.CurrentDialog == GameDialog.ChooseMission ? 0 : borderDelta;
                const int descriptionLeftOffset = 7;
                const int descriptionTopOffset = 56;

                // A caller-supplied content size overrides the measurement. contentHeight is in
                // design units and is multiplied here, so the later division by SizeMultiplier
                // gives it back apart from integer truncation.
                if (contentWidth != 0) {
                    descriptionWidth = contentWidth;
                }
                if (contentHeight != 0) {
                    descriptionHeight = (int)(contentHeight * DeviceMultipliers.SizeMultiplier);
                }

                Texture descriptionBack = CommonGameObject.Instance.MenuAndGameTextures[
                    "GUI/Textures/Menu3/MenuDescriptionBack"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, windowLeft + descriptionLeftOffset,
                                                        windowTop + descriptionTopOffset,
                                                        descriptionWidth + borderDelta*2,
                                                        ((int)(descriptionHeight/DeviceMultipliers.SizeMultiplier) < sliderHeight
                                                            ? (int)(descriptionHeight/DeviceMultipliers.SizeMultiplier)
                                                            : sliderHeight) + locaLborderDelta*2, containerLeftNotScaleFrom,
                                                        containerTopNotScaleFrom);
                GUI.DrawTexture(rect, descriptionBack);

                // The viewport is sliderHeight tall and the content is the text height in design
                // units; GuiMenuSlider clips and scrolls it. Drawing between BeginSlider and
                // EndSlider uses content coordinates, which is why the label rect starts at (0,
                // 0).
                descriptionSlider.BeginSlider(windowLeft + descriptionLeftOffset + borderDelta, windowTop + descriptionTopOffset + locaLborderDelta,
                                              descriptionWidth, sliderHeight, containerLeftNotScaleFrom, containerTopNotScaleFrom,
                                              0, 0, descriptionWidth, (int)(descriptionHeight/DeviceMultipliers.SizeMultiplier),
                                              GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, descriptionWidth,
                                                   (int)(descriptionHeight/DeviceMultipliers.SizeMultiplier), -1, -1);
                if (label != null) {
                    LabelHelper.GuiLabel(rect, label, style);
                }
                if (drawContent != null) {
                    drawContent();
                }
                descriptionSlider.EndSlider();
                // The scrollbar sits 5 units inside the background's right edge and spans the
                // slider height plus both borders.
                descriptionSlider.DrawVerticalScrollBar(
                    windowLeft + descriptionLeftOffset + descriptionWidth + borderDelta*2 - 5,
                    windowTop + descriptionTopOffset, sliderHeight + locaLborderDelta*2,
                    containerLeftNotScaleFrom, containerTopNotScaleFrom);
            }

            /// <summary>
            /// Picks container anchors from the window type: big windows use the main-window
            /// anchors, small windows the small-window anchors, and in-game small windows their own
            /// top anchor. isBigFont selects 30 pt instead of 24 pt.
            /// </summary>
            public static void DrawDescriptionAtSpecifiedPosition(string label, int left, int top, bool isOnSmallWindow,
                                                                  bool isInGame, Delegates.DelegateWithoutParameters drawContent = null,
                                                                  int contentHeight = 0, int contentWidth = 0, int sliderHeight = 445,
                                                                  bool isBigFont = false) {
                DrawDescription(label, left, top,
                                isOnSmallWindow ? Consts.MainWindowSmallLeftNotScaleFrom : Consts.MainWindowLeftNotScaleFrom,
                                isOnSmallWindow
                                    ? (isInGame ? Consts.MainWindowSmallTopInGameNotScaleFrom : Consts.MainWindowSmallTopNotScaleFrom)
                                    : Consts.MainWindowTopNotScaleFrom, (isBigFont ? FontSize.Pt30 : FontSize.Pt24),
                                sliderHeight, drawContent, contentHeight, contentWidth);
            }

            /// <summary>
            /// Description in the big main window, whose top-left is (120, 63).
            /// </summary>
            public static void DrawDescriptionAtWindowBig(string label, Delegates.DelegateWithoutParameters drawContent = null,
                                                          int contentHeight = 0, int contentWidth = 0, int sliderHeight = 445,
                                                          bool isBigFont = false) {
                DrawDescription(label, 120, 63,
                                Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom,
                                (isBigFont ? FontSize.Pt30 : FontSize.Pt24), sliderHeight, drawContent, contentHeight,
                                contentWidth);
            }

            /// <summary>
            /// Description in the small window at top 59, with a fixed 360-unit slider.
            /// isVerySmallFont switches the font to 18 pt.
            /// </summary>
            public static void DrawDescriptionAtWindowSmall(string label, bool isVerySmallFont = false) {
                DrawDescription(label, Consts.MainWindowSmallLeft, 59,
                                Consts.MainWindowSmallLeftNotScaleFrom, Consts.MainWindowSmallTopNotScaleFrom,
                                (isVerySmallFont ? FontSize.Pt18 : FontSize.Pt24), 360);
            }

            /// <summary>
            /// Draws a pop-up button above an icon in the bottom row: texture, centred icon and
            /// label. Its x is the icon slot from GetLeftForIcon minus 53, plus 150 when
            /// isRightNotLeft; the slot minus 53 is also the horizontal anchor. The icon is centred
            /// within the texture height minus 50, and the label goes 45 units down. Opacity covers
            /// the whole group and is reset with ResetOpacity.
            /// </summary>
            public static void DrawDropUp(Delegates.DelegateWithoutParameters onClick, Texture textureDropUp,
                                          Texture textureIcon, string label, bool isRightNotLeft, int iconIndex,
                                          int iconsCount, bool enabled = true, float opacity = 1) {
                ColorHelper.SetOpacity(opacity);

                int containerLeft = GuiMenuCommon.Draw.GetLeftForIcon(iconIndex, iconsCount) - 53;
                const int containerTop = 514;
                const int top = 417;
                int left = GuiMenuCommon.Draw.GetLeftForIcon(iconIndex, iconsCount) - 53 +
                           (isRightNotLeft ? 1 : 0)*150;

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, textureDropUp.width, textureDropUp.height,
                                                        containerLeft, containerTop);
                GUI.DrawTexture(rect, textureDropUp);
                if (enabled) {
                    ButtonHelper.Button(rect, onClick);
                }

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + (textureDropUp.width - textureIcon.width)/2,
                                                   top + (textureDropUp.height - 50 - textureIcon.height)/2,
                                                   textureIcon.width, textureIcon.height, containerLeft, containerTop);
                GUI.DrawTexture(rect, textureIcon);

                FontHelper.SetFontSize(FontSize.Pt36);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top + 45, textureDropUp.width, 100, containerLeft,
                                                   containerTop);
                GUIStyle style = StyleHelper.LabelStyle;
                style.alignment = TextAnchor.UpperCenter;
                style.normal.textColor = enabled ? ColorHelper.AlmostWhiteColor : ColorHelper.DarkGreyColor;
                LabelHelper.GuiLabel(rect, label, style);

                ColorHelper.ResetOpacity();
            }

            /// <summary>
            /// Draws a price button above an icon, for a helicopter (buyUpgrade false) or an
            /// upgrade (buyUpgrade true). In upgrade mode the anchor top is 514 and the button sits
            /// at 514 minus the slider offset. In helicopter mode the button is drawn inside the
            /// icon slider, so its y is 0 and its x comes from GetLeftForIcon's slider branch. With
            /// enough money a click passes {upgradeType, level} or {modelType} to onClick.
            /// Otherwise the click opens ShowNotEnoughMoneyMessage with {isGold, price}.
            /// </summary>
            public static void DrawDropUpBuySell(Delegates.DelegateWithManyParameters onClick,
                                                 HelicopterModelType helicopterModelType,
                                                 HelicopterUpgradeType helicopterUpgradeType,
                                                 HelicopterUpgradeLevel helicopterUpgradeLevel, string label, int price,
                                                 bool isGold, int iconIndex, int iconsCount, bool isEnoughMoney,
                                                 bool buyUpgrade) {
                // top is the vertical anchor passed to the rects; ownTop is the button's y.
                int top = buyUpgrade ? 514 : Consts.CornersTopTouchSliderOffset;
                Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuDropUpButtonCenter"];

                int ownTop = buyUpgrade ? 514 - Consts.CornersTopTouchSliderOffset : 0;

                int ownLeft = GuiMenuCommon.Draw.GetLeftForIcon(iconIndex, iconsCount, 0, !buyUpgrade);

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft, ownTop, texture.width, texture.height,
                                                        -1, top);
                GUI.DrawTexture(rect, texture);
                if (isEnoughMoney) {
                    if (buyUpgrade) {
                        ButtonHelper.Button(rect, onClick, new object[] {helicopterUpgradeType, helicopterUpgradeLevel});
                    } else {
                        ButtonHelper.Button(rect, onClick, new object[] { helicopterModelType });
                    }
                } else {
                    ButtonHelper.Button(rect, ShowNotEnoughMoneyMessage, new object[] { isGold, price });
                }

                FontHelper.SetFontSize(FontSize.Pt30);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft, ownTop + 10, texture.width, 100, ownLeft, top);
                GUIStyle style = StyleHelper.LabelStyle;
                style.alignment = TextAnchor.UpperCenter;
                style.normal.textColor = ColorHelper.AlmostWhiteColor;
                // The item name appears only when affordable. Without it the price moves up from
                // 50 to 30 units and turns dark grey.
                if (isEnoughMoney) {
                    LabelHelper.GuiLabel(rect, label.ToUpper(), style);
                }

                FontHelper.SetFontSize(FontSize.Pt24);
                const int delta = 5;
                // Coin and price are centred together: groupLeft = ownLeft + (buttonWidth -
                // textWidth - coinWidth - 5) / 2. The coin goes at groupLeft and the text at
                // groupLeft + coinWidth + 5. For example, a 150-wide button, 40-wide text and
                // 20-wide coin put the coin at +42 and the text at +67.
                string priceString = MoneyHelper.GetFormattedMoneyString(price);
                style.alignment = TextAnchor.UpperLeft;
                int width = StyleHelper.GetStringWidth(priceString, style);
                Texture moneyTexture = isGold
                                             ? CommonGameObject.Instance.MenuAndGameTextures[
                                                 "GUI/Textures/Menu3/MenuGoldSmall"]
                                             : CommonGameObject.Instance.MenuAndGameTextures[
                                                 "GUI/Textures/Menu3/MenuSilverSmall"];
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft + (texture.width - width - moneyTexture.width - delta)/2 +
                                   moneyTexture.width + delta, ownTop + (isEnoughMoney ? 50 : 30), 500, 100, ownLeft, top);
                if (isEnoughMoney) {
                    style.normal.textColor = isGold ? ColorHelper.OrangeColor : ColorHelper.LightGreyColor;
                } else {
                    style.normal.textColor = ColorHelper.DarkGreyColor;
                }
                LabelHelper.GuiLabel(rect, priceString, style);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                                   ownLeft + (texture.width - width - moneyTexture.width - delta)/2, ownTop + (isEnoughMoney ? 50 : 30),
                                                   moneyTexture.width, moneyTexture.height, ownLeft, top);
                GUI.DrawTexture(rect, moneyTexture);
            }

            /// <summary>
            /// Helicopter variant. The upgrade type and level are fillers, since the helicopter
            /// branch puts only the model or {isGold, price} into the click parameters.
            /// canClickButton becomes isEnoughMoney.
            /// </summary>
            public static void DrawDropUpBuySellHelicopter(Delegates.DelegateWithManyParameters onClick,
                                                           HelicopterModelType helicopterModelType, string label,
                                                           int price, bool isGold, int iconIndex, int iconsCount,
                                                           bool canClickButton) {
                DrawDropUpBuySell(onClick, helicopterModelType, HelicopterUpgradeType.Strength,
                                  HelicopterUpgradeLevel.WithoutUpgrade, label, price, isGold, iconIndex, iconsCount,
                                  canClickButton, false);
            }

            /// <summary>
            /// Upgrade variant. Uh1 is a filler model, since the upgrade branch passes only the
            /// type and level. isDrawingButton becomes isEnoughMoney.
            /// </summary>
            public static void DrawDropUpBuySellUpgrade(Delegates.DelegateWithManyParameters onClick,
                                                        HelicopterUpgradeType helicopterUpgradeType,
                                                        HelicopterUpgradeLevel helicopterUpgradeLevel, string label, int price,
                                                        bool isGold, int iconIndex, int iconsCount, bool isDrawingButton) {
                DrawDropUpBuySell(onClick, HelicopterModelType.Uh1, helicopterUpgradeType, helicopterUpgradeLevel, label,
                                  price, isGold, iconIndex, iconsCount, isDrawingButton, true);
            }

            /// <summary>
            /// Draws one skin button in a row of six, laid out leftward from the slot of icon 5:
            /// ownLeft = GetLeftForIcon(5, 6) - (5 - iconIndex) * 155, so index 3 sits 310 units
            /// left of index 5. Index 5 uses the centre texture and the others the plain one. The
            /// button is always live and passes {skin}; affordability (price against the pilot's
            /// gold) only changes the price colour. The top shows either the skin icon or a
            /// localized BUY caption. Below it goes the gold price or, without a price, an on/off
            /// strip with the style name.
            /// </summary>
            public static void DrawDropUpBuySkin(Delegates.DelegateWithManyParameters onClick, Skin skin, Texture icon,
                                                 string skinStyleName, int price, int iconIndex, int iconsCount,
                                                 bool needToDrawIcon, bool needToDrawPrice, bool isInstalled) {

                bool isEnoughMoney = price <= Profile.Pilot.Gold;
                const int containerTop = 514;
                int left = GuiMenuCommon.Draw.GetLeftForIcon(5, 6);
                var yellow = iconIndex == 5;

                Texture texture = yellow
                                        ? GuiMenuManager.Instance.MainMenuTextures[
                                            "GUI/Textures/Menu3/MenuDropUpButtonCenter"]
                                        : GuiMenuManager.Instance.MainMenuTextures[
                                            "GUI/Textures/Menu3/MenuDropUpButtonNo"];


                int top = containerTop - Consts.CornersTopTouchSliderOffset;
                int ownLeft = GuiMenuCommon.Draw.GetLeftForIcon(5, 6) - (5 - iconIndex)*155;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft, top, texture.width, texture.height,
                                                        left, containerTop);
                GUI.DrawTexture(rect, texture);
                ButtonHelper.Button(rect, onClick, new object[]{skin});

                GUIStyle style = StyleHelper.LabelStyle;
                if (needToDrawIcon) {
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft + (texture.width - icon.width)/2,
                                                       top + 1 + (58 - icon.height)/2, icon.width, icon.height, left,
                                                       containerTop);
                    GUI.DrawTexture(rect, icon);
                } else {
                    FontHelper.SetFontSize(FontSize.Pt30);
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft, top + 1 + (59 - icon.height)/2,
                                                       texture.width, icon.height, left, containerTop);
                    style.normal.textColor = ColorHelper.AlmostWhiteColor;
                    style.alignment = TextAnchor.MiddleCenter;
                    LabelHelper.GuiLabel(rect, LocalizationManager.ToLocalizedString(LocalizationKey.Buy).ToUpper(), style);
                }

                if (needToDrawPrice) {
                    FontHelper.SetFontSize(FontSize.Pt24);
                    string priceString = MoneyHelper.GetFormattedMoneyString(price);
                    style.alignment = TextAnchor.UpperLeft;
                    int width = StyleHelper.GetStringWidth(priceString, style);
                    Texture moneyTexture = CommonGameObject.Instance.MenuAndGameTextures[
                        "GUI/Textures/Menu3/MenuGoldSmall"];
                    const int delta = 5;
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft + (texture.width - width - moneyTexture.width - delta)/2 +
                                       moneyTexture.width + delta, top + 54, 500, 100, left, containerTop);
                    style.normal.textColor = isEnoughMoney ? ColorHelper.OrangeColor : ColorHelper.DarkGreyColor;
                    LabelHelper.GuiLabel(rect, priceString, style);
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                                       ownLeft + (texture.width - width - moneyTexture.width - delta)/2,
                                                       top + 54, moneyTexture.width, moneyTexture.height, left, containerTop);
                    GUI.DrawTexture(rect, moneyTexture);
                } else {
                    Texture line = isInstalled
                                         ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuSkinLineOn"]
                                         : GuiMenuManager.Instance.MainMenuTextures[
                                             "GUI/Textures/Menu3/MenuSkinLineOff"];
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft + 1, top + 59, line.width, line.height,
                                                       left, containerTop);
                    GUI.DrawTexture(rect, line);

                    // An installed skin whose name is longer than 5 characters has the name
                    // shifted 13 units right within the strip.
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, ownLeft + 1 + (isInstalled && skinStyleName.Length > 5 ? 13 : 0),
                                                       top + 59 + 3, line.width, line.height, left, containerTop);
                    FontHelper.SetFontSize(FontSize.Pt18);
                    style.normal.textColor = Color.black;
                    style.alignment = TextAnchor.UpperCenter;
                    LabelHelper.GuiLabel(rect, skinStyleName.ToUpper(), style);
                }
            }

            /// <summary>
            /// Draws one centred name/value line. Null arguments fall back to the pilot's
            /// experience text: an empty left part and the senior-rank message at the maximum rank,
            /// otherwise the next-rank progress.
            /// </summary>
            public static void DrawExperienceLine(int left, int top, int leftNotScaleFrom, int topNotScaleFrom,
                                                  string parameterName = null, string parameterValue = null) {
                if (parameterName == null) {
                    parameterName = GetExperienceStringLeftPart();
                }
                if (parameterValue == null) {
                    parameterValue = GetExperienceStringRightPart();
                }

                DrawStatisticsParameter(left, top, parameterName, parameterValue, leftNotScaleFrom, topNotScaleFrom, true,
                                        true, 700, 10);
            }

            /// <summary>
            /// Link button in the main window's bottom button row at x 195, or 187 units further
            /// right when isRight is true; createButtonAnyway is forwarded to ButtonHelper.
            /// DrawFaqButton and DrawSiteButton use the same row at x 195 and x 49.
            /// </summary>
            public static void DrawFacebookButton(bool createButtonAnyway = false, int topOffset = 0, bool isRight = false) {
                Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuButtonFacebook"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 195 + (isRight ? 187 : 0), 63 + Consts.MainWindowRightButtonTopOffset + topOffset, texture.width,
                                                        texture.height, Consts.MainWindowLeftNotScaleFrom,
                                                        Consts.MainWindowTopNotScaleFrom);
                GUI.DrawTexture(rect, texture);
                ButtonHelper.Button(rect, GuiMenuCommon.Click.GoToFacebookGroup, null, null, null, true, createButtonAnyway);
            }

            public static void DrawFaqButton(bool createButtonAnyway = false, int topOffset = 0) {
                Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuButtonFaq"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 195, 63 + Consts.MainWindowRightButtonTopOffset + topOffset, texture.width,
                                                        texture.height, Consts.MainWindowLeftNotScaleFrom,
                                                        Consts.MainWindowTopNotScaleFrom);
                GUI.DrawTexture(rect, texture);
                ButtonHelper.Button(rect, GuiMenuCommon.Click.GoToChaosSiteFaq, null, null, null, true, createButtonAnyway);
            }

            /// <summary>
            /// Draws the name plate at y 70 with the model's full name. When either bonus is
            /// positive, it adds a right-aligned line below listing the XP and silver bonus
            /// percentages. For example, 10 and 15 produce "+10% XP &lt;bonus&gt;, +15%
            /// &lt;Silver&gt; &lt;bonus&gt;" with the localized words, and "bonus" lowercased.
            /// </summary>
            public static void DrawHelicopterName(HelicopterModelType helicopterModelType) {
                string name =
                    HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).FullName;
                int top = 70;
                const int delta = 6;
                const int deltaX = 21;

                Texture texture = GuiMenuManager.Instance.MainMenuTextures[
                    "GUI/Textures/Menu3/MenuHelicopterName"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, top, texture.width, texture.height, -1, -1);
                GUI.DrawTexture(rect, texture);

                FontHelper.SetFontSize(FontSize.Pt30);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, deltaX, top + delta, 500, 100, 0, top);
                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.OrangeColor;
                LabelHelper.GuiLabel(rect, name, style);

                var moneyBonusInPercentage =
                    HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).MoneyBonusInPercentage;
                var experienceBonusInPercentage =
                    HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).
                                                   ExperienceBonusInPercentage;

                if (moneyBonusInPercentage > 0 || experienceBonusInPercentage > 0) {
                    FontHelper.SetFontSize(FontSize.Pt24);
                    name = "+" + experienceBonusInPercentage + "% XP " +
                           LocalizationManager.ToLocalizedString(LocalizationKey.Bonus).ToLower() + ", +" +
                           moneyBonusInPercentage + "% " + LocalizationManager.ToLocalizedString(LocalizationKey.Silver) +
                           " " + LocalizationManager.ToLocalizedString(LocalizationKey.Bonus).ToLower();
                    // The bonus line is right-aligned in a 500-wide rect starting at x 450, with
                    // 960 as the horizontal anchor.
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 450, top + 100, 500, 100, 960, top);
                    style.alignment = TextAnchor.UpperRight;
                    style.normal.textColor = ColorHelper.OrangeColor;
                    LabelHelper.GuiLabel(rect, name, style);
                }
            }

            /// <summary>
            /// Draws one stat row in the hangar: label and value on the text line, then a progress
            /// bar 28 units below. Rows start at y 120 and are 50 apart, so index 3 gives 270.
            /// </summary>
            public static void DrawHelicopterParameter(int index, string label, string value, float valueInPercentage,
                                                       float additionalValueInPercentage = 0, string extraVal = null,
                                                       bool drawWeaponIcons = false, string bullets = null,
                                                       string rockets = null, string autoLocks = null,
                                                       bool drawAdditionalNumber = true, bool invertColor = false) {
                FontHelper.SetFontSize(FontSize.Pt24);
                Texture texture;

                int top = 120 + 50*index;
                const int left = 25;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, 500, 100);

                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.OrangeColor;
                LabelHelper.GuiLabel(rect, label, style);

                // Plain mode: the value starts 15 units after the label's measured width. When an
                // additional percentage exists, drawAdditionalNumber is set and extraVal is
                // non-empty, " + extraVal" follows the value in the opposite colour to it.
                if (!drawWeaponIcons) {
                    int labelWidth = (int)(style.CalcSize(StyleHelper.GuiContent(label)).x / DeviceMultipliers.SizeMultiplier);
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + labelWidth + 15, top, 500, 100);

                    style.normal.textColor = !invertColor ? ColorHelper.AlmostWhiteColor : Color.white;
                    LabelHelper.GuiLabel(rect, value, style);
                    if (additionalValueInPercentage > 0) {
                        int valueWidth = (int)(style.CalcSize(StyleHelper.GuiContent(value)).x / DeviceMultipliers.SizeMultiplier);
                        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + labelWidth + 15 + valueWidth, top, 500, 100);
                        if (drawAdditionalNumber && !string.IsNullOrEmpty(extraVal)) {
                            style.normal.textColor = invertColor ? ColorHelper.AlmostWhiteColor : Color.white;
                            string strahhh = " + " + extraVal;
                            LabelHelper.GuiLabel(rect, strahhh, style);
                        }
                    }
                } else {
                    // Weapon mode: gun, rocket and autolock icons, each followed by its count.
                    // offset moves by icon width + 5 after an icon and by text width + 15 after a
                    // value. Icons sit 7 units above the text line.
                    style.normal.textColor = ColorHelper.AlmostWhiteColor;
                    int offset = left + (int)(style.CalcSize(StyleHelper.GuiContent(label)).x / DeviceMultipliers.SizeMultiplier) + 15;

                    //render gun icon
                    texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeGunSmall"];
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, offset, top - 7, texture.width, texture.height,
                                                       left, -1);
                    GUI.DrawTexture(rect, texture);
                    offset += texture.width + 5;

                    //render gun value
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, offset, top, 500, 100, left, -1);
                    var stringValue = bullets;
                    LabelHelper.GuiLabel(rect, stringValue, style);
                    offset += (int)(style.CalcSize(StyleHelper.GuiContent(stringValue)).x / DeviceMultipliers.SizeMultiplier) + 15;

                    //render rocket icon
                    texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeRocketSmall"];
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, offset, top - 7, texture.width, texture.height,
                                                       left, -1);
                    GUI.DrawTexture(rect, texture);
                    offset += texture.width + 5;

                    //render rocket value
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, offset, top, 500, 100, left, -1);
                    stringValue = rockets;
                    LabelHelper.GuiLabel(rect, stringValue, style);
                    offset += (int)(style.CalcSize(StyleHelper.GuiContent(stringValue)).x / DeviceMultipliers.SizeMultiplier) + 15;

                    //render autolock icon
                    texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeAutoLockSmall"];
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, offset, top - 7, texture.width, texture.height,
                                                       left, -1);
                    GUI.DrawTexture(rect, texture);
                    offset += texture.width + 5;

                    //render locks value
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, offset, top, 500, 100, left, -1);
                    stringValue = autoLocks;
                    LabelHelper.GuiLabel(rect, stringValue, style);
                }

                // The bar fill is (backWidth - 4) * valueInPercentage wide, inset 2 units, and any
                // additional percentage is drawn as a second segment right after it. For example,
                // back width 304, value 0.5 and extra 0.2 give a 150-unit fill and then a 60-unit
                // segment. Normally the fill is at 0.7 opacity and the extra segment at 1;
                // invertColor swaps them.
                const int deltaX = 18;
                top += 28;
                texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, deltaX, top, texture.width, texture.height, -1, -1);
                GUI.DrawTexture(rect, texture);
                int width = texture.width - 4;
                texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineFore"];
                ColorHelper.SetOpacity(invertColor ? 1 : 0.7f);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, deltaX + 2, top + 2, (int)(width*valueInPercentage),
                                                   texture.height, deltaX, top);
                GUI.DrawTexture(rect, texture);
                ColorHelper.SetOpacity(1);

                if (additionalValueInPercentage > 0) {
                    ColorHelper.SetOpacity(!invertColor ? 1 : 0.7f);
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, deltaX + 2 + (int)(width*valueInPercentage), top + 2,
                                                       (int)(width*additionalValueInPercentage), texture.height, deltaX, top);
                    GUI.DrawTexture(rect, texture);
                    ColorHelper.SetOpacity(1);
                }
            }

            /// <summary>
            /// Icon with a parameterless click handler. The rect returned by DrawIconPart is the
            /// click area, and the button is registered only when isClickable is true.
            /// </summary>
            public static void DrawIcon(Texture icon, string label, Delegates.DelegateWithoutParameters onClick,
                                        int zeroBasedIndex, int numberOfIcons, bool isSelected = false,
                                        bool semiTransparentIfNotSelected = false, bool isClickable = true, float opacity = 1,
                                        bool semiTransparentLabelIfNotSelected = true, int paddingLeft = 0, bool onSlider = false) {
                Rect rect = DrawIconPart(icon, label, zeroBasedIndex, numberOfIcons, isSelected, semiTransparentIfNotSelected,
                                         isClickable, opacity, semiTransparentLabelIfNotSelected, paddingLeft, onSlider);
                if (isClickable) {
                    ButtonHelper.Button(rect, onClick);
                }
            }

            /// <summary>
            /// Icon with a parameterised handler. Stars, white fill, vertical offset and gold label
            /// colour are forwarded to DrawIconPart.
            /// </summary>
            public static void DrawIcon(Texture icon, string label, Delegates.DelegateWithManyParameters onClick,
                                        object[] parameters, int zeroBasedIndex, int numberOfIcons, bool isSelected,
                                        bool semiTransparentIfNotSelected = false, bool isClickable = true, float opacity = 1,
                                        bool semiTransparentLabelIfNotSelected = true, int paddingLeft = 0, bool onSlider = false,
                                        bool isDrawingStars = false, float starsCount = 0, bool fillWhite = false,
                                        int iconTopOffsetRelativeToTheCenter = 0, bool isGold = false) {
                Rect rect = DrawIconPart(icon, label, zeroBasedIndex, numberOfIcons, isSelected, semiTransparentIfNotSelected,
                                         isClickable, opacity, semiTransparentLabelIfNotSelected, paddingLeft, onSlider, null,
                                         isDrawingStars, starsCount, fillWhite, iconTopOffsetRelativeToTheCenter, isGold);
                if (isClickable) {
                    ButtonHelper.Button(rect, onClick, parameters);
                }
            }

            /// <summary>
            /// Draws an icon tile for the bottom row: optional label above, icon centred in the
            /// corners frame, hover glow, then the frame (bold when selected) or a text in its
            /// place, and up to three rating stars. Returns the frame rect so callers can put a
            /// button on it. Opacity changes several times along the way and is reset to 1 at the
            /// end.
            /// </summary>
            public static Rect DrawIconPart(Texture icon, string label, int iconZeroBasedIndex, int numberOfIcons,
                                            bool isSelected, bool semiTransparentIfNotSelected, bool isClickable, float opacity,
                                            bool semiTransparentLabelIfNotSelected, int paddingLeft, bool onSlider = false,
                                            string iconString = null, bool isDrawingStars = false, float starsCount = 0,
                                            bool fillWhite = false, int iconTopOffsetRelativeToTheCenter = 0,
                                            bool isGold = false) {
                // An unselected tile that asks for semi-transparency is forced to 0.5 opacity,
                // overriding the caller's value.
                if (!isSelected && semiTransparentIfNotSelected) {
                    opacity = 0.5f;
                }
                ColorHelper.SetOpacity(opacity);

                Rect rect;

                int left = GetLeftForIcon(iconZeroBasedIndex, numberOfIcons, paddingLeft, onSlider);
                // Inside the icon slider, y is the slider offset; elsewhere tiles sit at 514. On
                // non-mobile builds in the main menu they move 10 units lower.
                int top = onSlider ? Consts.CornersTopTouchSliderOffset : 514;
                if (!Version.IsMobileOs && DialogsHelper.CurrentDialog == GameDialog.MainMenu) {
                    top += 10;
                }

                if (!string.IsNullOrEmpty(label)) {
                    DrawLabelForIcon(label.ToUpper(), left + (Consts.CornersWidth/2), isSelected, semiTransparentLabelIfNotSelected,
                                     onSlider, isGold);
                }

                int cornerswidth = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCorners"].width;
                int cornersheight = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCorners"].height;

                if (icon != null) {
                    int x = (cornerswidth - icon.width)/2;
                    // Vertical centring inside the frame. 20 units are taken off the height when
                    // stars are shown, and iconTopOffsetRelativeToTheCenter moves the centre: the
                    // hangar's -14 raises the icon by 7. A negative result becomes 5, so a tall
                    // icon starts just below the frame top.
                    int y = (cornersheight - (isDrawingStars ? 20 : 0) + iconTopOffsetRelativeToTheCenter - icon.height)/2;
                    if (y < 0) {
                        y = 5;
                    }
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + x, top + y, icon.width, icon.height, left,
                                                       top);
                    GUI.DrawTexture(rect, icon);
                    // The hover glow is drawn after the icon and before the frame, and it may
                    // leave opacity changed; the next SetOpacity call below sets it again.
                    DrawIconHighlight(rect);

                    // White-out overlay: a bar texture stretched over the icon at 0.5 opacity,
                    // after which the tile's opacity is restored.
                    if (fillWhite) {
                        Texture texture =
                            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineFore"];

                        ColorHelper.SetOpacity(0.5f);
                        GUI.DrawTexture(rect, texture);
                        ColorHelper.SetOpacity(opacity);
                    }
                }

                Texture corners = isSelected
                                        ? CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuCornersBold"]
                                        : CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuCorners"];

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, corners.width, corners.height, -1, -1);

                // A selected frame is drawn fully opaque; an unselected one follows the tile
                // opacity.
                float opacityCorners = isSelected ? 1 : opacity;
                ColorHelper.SetOpacity(opacityCorners);
                // With iconString set, text replaces the frame texture. It is drawn 57 units down,
                // using the frame's width and its height minus 4. In that case the returned rect
                // is this text rect rather than the frame rect.
                if (!string.IsNullOrEmpty(iconString)) {
                    FontHelper.SetFontSize(FontSize.Pt24);
                    GUIStyle style = StyleHelper.LabelStyle;
                    style.normal.textColor = isGold ? ColorHelper.OrangeColor : ColorHelper.LightGreyColor;
                    style.alignment = TextAnchor.UpperCenter;
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndHeight, left, top + 57, cornerswidth, cornersheight - 4, left,
                                                       top);
                    LabelHelper.GuiLabel(rect, iconString, style);
                } else {
                    GUI.DrawTexture(rect, corners);
                }
                var rectCorners = rect;

                // Stars use three slots, the last one gold. Slots below the whole part of
                // starsCount are lit. A fractional part lights a left portion of the next slot by
                // drawing the full star inside a GUI group whose width is that fraction. For
                // example, 1.5 gives slot 0 lit, slot 1 half lit and slot 2 off. The gold star
                // sits 5 units higher than the silver ones.
                if (isDrawingStars) {
                    int startitsfromzero = (int)starsCount;
                    for (int i = 0; i < 3; i++) {
                        bool isGoldIcon = i == 2;
                        corners = i < startitsfromzero
                                      ? isGoldIcon
                                            ? GuiMenuManager.Instance.MainMenuTextures[
                                                "GUI/Textures/Menu3/MenuGoldStarOn"]
                                            : GuiMenuManager.Instance.MainMenuTextures[
                                                "GUI/Textures/Menu3/MenuSilverStarOn"]
                                      : isGoldIcon
                                            ? GuiMenuManager.Instance.MainMenuTextures[
                                                "GUI/Textures/Menu3/MenuGoldStarOff"]
                                            : GuiMenuManager.Instance.MainMenuTextures[
                                                "GUI/Textures/Menu3/MenuSilverStarOff"];

                        const int leftPadding = 29;
                        const int left1 = 34;
                        int topPadding = isGoldIcon ? 57 : 62;
                        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + left1 + i*leftPadding, top + topPadding,
                                                           corners.width, corners.height, left, top);
                        GUI.DrawTexture(rect, corners);

                        // The first test excludes whole numbers; the other two pick the single
                        // slot the fraction falls in.
                        if (starsCount != startitsfromzero && starsCount > i && starsCount < i + 1) {
                            corners = isGoldIcon
                                          ? GuiMenuManager.Instance.MainMenuTextures[
                                              "GUI/Textures/Menu3/MenuGoldStarOn"]
                                          : GuiMenuManager.Instance.MainMenuTextures[
                                              "GUI/Textures/Menu3/MenuSilverStarOn"];

                            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + left1 + i*leftPadding,
                                                               top + topPadding, (int)(corners.width*(starsCount - startitsfromzero)),
                                                               corners.height, left, top);
                            // BeginGroup clips to the narrowed rect and makes drawing inside it
                            // relative to its corner, which is why rect2 starts at (0, 0).
                            GUI.BeginGroup(rect);
                            Rect rect2 = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, corners.width, corners.height, -1,
                                                                     -1);
                            GUI.DrawTexture(rect2, corners);
                            GUI.EndGroup();
                        }
                    }
                }

                ColorHelper.SetOpacity(1);

                // rectCorners was saved before the star loop reused rect.
                return rectCorners;
            }

            /// <summary>
            /// Left-side button: forwards to DrawRightButtonsOnAnyWindow with isRight false and
            /// backSlash true, so it uses the MenuLeftButton textures.
            /// </summary>
            public static void DrawLeftButtonOnAnyWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters, string label,
                                                         int windowLeft, int windowTop, int containerLeftNotScaleFrom,
                                                         int containerTopNotScaleFrom, int buttonLeftOffset, int buttonTopOffset,
                                                         TextAnchor textAnchor, bool isOrangeLabel = false, bool isCentralButton = false,
                                                         bool isEnabled = true, bool createButtonAnyway = false,
                                                         bool invertEnabledColor = false, bool isMarked = false) {
                DrawRightButtonsOnAnyWindow(onClick, parameters, label, windowLeft, windowTop, containerLeftNotScaleFrom,
                                            containerTopNotScaleFrom, buttonLeftOffset, buttonTopOffset, false, textAnchor,
                                            isOrangeLabel, isCentralButton, isEnabled, createButtonAnyway, isMarked,
                                            invertEnabledColor, true);
            }

            /// <summary>
            /// Left button of the big main window at (120, 63), placed 50 units left of the
            /// window's edge.
            /// </summary>
            public static void DrawLeftButtonOnMainWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters, string label) {
                DrawLeftButtonOnAnyWindow(onClick, parameters, label, 120, 63, Consts.MainWindowLeftNotScaleFrom,
                                          Consts.MainWindowTopNotScaleFrom, -50, Consts.MainWindowRightButtonTopOffset,
                                          TextAnchor.UpperCenter);
            }

            /// <summary>
            /// Draws rewards in a vertical slider. Each item takes 145 units and its tab 125,
            /// leaving 20 between tabs. The viewport shows visibleNumberOfRewards items (290 units
            /// by default) and the content is 145 × count units tall, so with the default the
            /// content exceeds the viewport from three rewards on. The scrollbar is drawn after
            /// EndSlider, outside the scrolled content.
            /// </summary>
            public static void DrawListOfRewards(System.Collections.Generic.List<RewardBase> rewards, GuiMenuSlider slider, int left,
                                                 int top, int leftNotScaleFrom, int topNotScaleFrom,
                                                 int visibleNumberOfRewards = 2) {
                FontHelper.SetFontSize(FontSize.Pt24);
                const int itemHeight = 145;
                int rewardSpace = itemHeight - 20;
                const int sliderWidth = 650;
                slider.BeginSlider(left, top, sliderWidth, itemHeight*visibleNumberOfRewards,
                                   leftNotScaleFrom, topNotScaleFrom, 0, 0, sliderWidth, itemHeight*rewards.Count,
                                   GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);
                for (int i = 0; i < rewards.Count; i++) {
                    DrawReward(rewards[i], itemHeight*i, rewardSpace);
                }

                slider.EndSlider();

                DrawRewardsScrollBar(slider, left, top, leftNotScaleFrom, topNotScaleFrom, visibleNumberOfRewards, itemHeight);
            }

            /// <summary>
            /// Top-left button with a 250x60 hit area at the screen corner. The button's return
            /// value selects the pushed texture in DrawMainTopButtonPrivate. A disabled button gets
            /// no hit area and a dark grey label.
            /// </summary>
            public static void DrawMainTopButton(string label, Delegates.DelegateWithoutParameters onClick, bool isEnabled = true) {
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, 250, 60, -1, -1);
                bool touched = false;
                if (isEnabled) {
                    touched = ButtonHelper.Button(rect, onClick);
                }
                DrawMainTopButtonPrivate(touched, label.ToUpper(), isEnabled);
            }

            /// <summary>
            /// Same as the overload above, with a parameterised handler.
            /// </summary>
            public static void DrawMainTopButton(string label, Delegates.DelegateWithManyParameters onClick, object[] objects,
                                                 bool isEnabled = true) {
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, 250, 60, -1, -1);
                bool touched = false;
                if (isEnabled) {
                    touched = ButtonHelper.Button(rect, onClick, objects);
                }
                DrawMainTopButtonPrivate(touched, label.ToUpper(), isEnabled);
            }

            /// <summary>
            /// Big main window at (120, 63) with an optional caption; width2 holds the texture's
            /// height.
            /// </summary>
            public static void DrawMainWindow(string label = null) {
                Texture mainWindow = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"];
                const int x = 120;
                const int y = 63;
                int width = mainWindow.width;
                int width2 = mainWindow.height;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x, y, width, width2, Consts.MainWindowLeftNotScaleFrom,
                                                        Consts.MainWindowTopNotScaleFrom);
                GUI.DrawTexture(rect, mainWindow);
                if (!string.IsNullOrEmpty(label)) {
                    DrawWindowCaption(label, false, false);
                }
            }

            /// <summary>
            /// Small window at MainWindowSmallLeft, with top 59 in menus or the in-game top, each
            /// with its own anchor. The caption is drawn only when label is non-empty.
            /// </summary>
            public static void DrawMainWindowSmall(string label = null, bool inGame = false) {
                Texture mainWindowSmall =
                    CommonGameObject.Instance.MenuAndGameTextures[
                        "GUI/Textures/Menu3/MenuMainWindowSmall"];

                int x = Consts.MainWindowSmallLeft;

                int y = inGame ? Consts.MainWindowSmallTopInGame : 59;
                int width = mainWindowSmall.width;
                int width2 = mainWindowSmall.height;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x, y, width, width2,
                                                        Consts.MainWindowSmallLeftNotScaleFrom,
                                                        inGame
                                                            ? Consts.MainWindowSmallTopInGameNotScaleFrom
                                                            : Consts.MainWindowSmallTopNotScaleFrom);
                GUI.DrawTexture(rect, mainWindowSmall);
                if (!string.IsNullOrEmpty(label)) {
                    DrawWindowCaption(label, true, inGame);
                }
            }

            /// <summary>
            /// Map preview 112 units below the small window's top. With toRight it goes 123 units
            /// from the window's left edge; otherwise it is centred using the big main window's
            /// texture width.
            /// </summary>
            public static void DrawMapAtWindowSmall(Texture map, float opacity = 1, bool toRight = true) {
                int left = Consts.MainWindowSmallLeft;
                int top = 59;
                int x = toRight ? left + 123 : left + (GuiMenuManager.Instance.MainMenuTextures[
                    "GUI/Textures/Menu3/MenuMainWindow"].width - map.width) / 2;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, x, top + 112, map.width, map.height,
                                                        Consts.MainWindowSmallLeftNotScaleFrom,
                                                        Consts.MainWindowSmallTopNotScaleFrom);
                ColorHelper.SetOpacity(opacity);
                GUI.DrawTexture(rect, map);
                ColorHelper.SetOpacity(1);
            }

            /// <summary>
            /// Draws a chat input box and returns the message after this draw. On mobile builds it
            /// shows a label, and the box becomes a button calling onInputClick only once
            /// timeLeftToSendMessage is 0 or less. Until then the placeholder carries the remaining
            /// whole seconds rounded up, so 2.3 shows 3. Desktop builds use a focused GUI.TextField
            /// limited to maxLength characters. On mobile the return value is the message passed
            /// in.
            /// </summary>
            public static string DrawMessageInputBox(Delegates.DelegateWithManyParameters onInputClick,
                                                     Delegates.DelegateWithManyParameters onOkClick,
                                                     Delegates.DelegateWithManyParameters onCancelClick, string message, int containerLeft,
                                                     int containerTop, int left, int top, float opacity = 1,
                                                     float timeLeftToSendMessage = 0, int maxLength = 45) {
                string newMessage = message;
                FontHelper.SetFontSize(FontSize.Pt30);
                var texture =
                    CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTextBox"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, containerLeft + left, containerTop + top, texture.width,
                                                        texture.height, Consts.MainWindowSmallLeftNotScaleFrom,
                                                        Consts.MainWindowSmallTopInGameNotScaleFrom);
                GUI.DrawTexture(rect, texture);
                if (Version.IsMobileOs && timeLeftToSendMessage <= 0) {
                    ButtonHelper.Button(rect, onInputClick, null);
                }
                var style = GuiMenuManager.Instance.LabelStyle;
                style.normal.textColor = ColorHelper.AlmostWhiteColor;

                int deltaX = left + 10;
                int deltaY = top + 10;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, containerLeft + deltaX, containerTop + deltaY,
                                                   texture.width - 10, texture.height - 10, Consts.MainWindowSmallLeftNotScaleFrom,
                                                   Consts.MainWindowSmallTopInGameNotScaleFrom);

                if (Version.IsMobileOs) {
                    if (!string.IsNullOrEmpty(message)) {
                        LabelHelper.GuiLabel(rect, message, style);
                    } else {
                        style.normal.textColor = ColorHelper.LightGreyColor;
                        string label = LocalizationManager.ToLocalizedString(LocalizationKey.EnterYourMessage) +
                                       (timeLeftToSendMessage <= 0
                                            ? string.Empty
                                            : " " + Mathf.CeilToInt(timeLeftToSendMessage));
                        LabelHelper.GuiLabel(rect, label, style);
                    }
                } else {
                    GUI.SetNextControlName("TEXTBOX");
                    newMessage = GUI.TextField(rect, message, maxLength, style);
                    GUI.FocusControl("TEXTBOX");
                }
                return newMessage;
            }

            /// <summary>
            /// Draws the in-game mission result: a title reading completed or failed, a box of
            /// silver lines and a rank box. Silver amounts are floors of value × percentage: a
            /// bonus of 200 at 0.75 gives 150, mission money of 1000 at 0.5 gives 500, and the
            /// total sums the three. A bonus line appears only when its label is non-null, and its
            /// value is hidden when the percentage is 0.
            /// </summary>
            public static void DrawMissionCompleteBox(bool isSucceeded, string bonus1Label, int bonus1Value,
                                                      float bonus1Percentage, string bonus2Label, int bonus2Value,
                                                      float bonus2Percentage, int missionMoney, float moneyPercentage,
                                                      int missionExperience, Rank oldRank, Rank newRank, string newMission) {
                int silverBonus1 = Mathf.FloorToInt(bonus1Value*bonus1Percentage);
                int silverBonus2 = Mathf.FloorToInt(bonus2Value*bonus2Percentage);
                int fraggedMoney = Mathf.FloorToInt(missionMoney*moneyPercentage);
                int totalSilver = silverBonus1 + silverBonus2 + fraggedMoney;

                string label = LocalizationManager.ToLocalizedString(LocalizationKey.Mission) + " " +
                               (isSucceeded
                                    ? LocalizationManager.ToLocalizedString(LocalizationKey.Completed).ToLower()
                                    : LocalizationManager.ToLocalizedString(LocalizationKey.Failed).ToLower());
                DrawMainWindowSmall(label, true);

                Texture missionBox =
                    CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuMissionBox"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                                        Consts.MainWindowSmallLeft,
                                                        Consts.MainWindowSmallTopInGame + 64,
                                                        missionBox.width, missionBox.height,
                                                        Consts.MainWindowSmallLeftNotScaleFrom,
                                                        Consts.MainWindowSmallTopInGameNotScaleFrom);
                GUI.DrawTexture(rect, missionBox);

                GUIStyle style = StyleHelper.LabelStyle;
                FontHelper.SetFontSize(FontSize.Pt30);
                style.alignment = TextAnchor.UpperLeft;

                // Lines start 85 units below the in-game window top and move down 32 units each;
                // every line is centred in a 700-unit width.
                int top = Consts.MainWindowSmallTopInGame + 85;
                const int lineIncrementY = 32;
                int left = Consts.MainWindowSmallLeft;
                const int width = 700;

                label = LocalizationManager.ToLocalizedString(LocalizationKey.Reward) + ":";
                string resultString = MoneyHelper.GetFormattedMoneyString(fraggedMoney, true);
                DrawStatisticsParameter(left, top, label, resultString, Consts.MainWindowSmallLeftNotScaleFrom,
                                        Consts.MainWindowSmallTopInGameNotScaleFrom, true, true, width, 10);
                top += lineIncrementY;

                if (bonus1Label != null) {
                    label = bonus1Label + ":";
                    resultString = MoneyHelper.GetFormattedMoneyString(silverBonus1, true);
                    DrawStatisticsParameter(left, top, label, resultString, Consts.MainWindowSmallLeftNotScaleFrom,
                                            Consts.MainWindowSmallTopInGameNotScaleFrom, bonus1Percentage != 0, true, width, 10);
                    top += lineIncrementY;
                }

                if (bonus2Label != null) {
                    label = bonus2Label + ":";
                    resultString = MoneyHelper.GetFormattedMoneyString(silverBonus2, true);
                    DrawStatisticsParameter(left, top, label, resultString, Consts.MainWindowSmallLeftNotScaleFrom,
                                            Consts.MainWindowSmallTopInGameNotScaleFrom, bonus2Percentage != 0, true, width, 10);
                    top += lineIncrementY;
                }

                label = LocalizationManager.ToLocalizedString(LocalizationKey.Total) + ":";
                resultString = MoneyHelper.GetFormattedMoneyString(totalSilver, true) + "   XP " +
                               MoneyHelper.GetFormattedMoneyString(missionExperience);
                DrawStatisticsParameter(left, top, label, resultString, Consts.MainWindowSmallLeftNotScaleFrom,
                                        Consts.MainWindowSmallTopInGameNotScaleFrom, true, true, width, 10);
                top += lineIncrementY;

                if (newMission != null) {
                    label = LocalizationManager.ToLocalizedString(LocalizationKey.NewMissionAvaliable) + ":";
                    resultString = newMission;
                    DrawStatisticsParameter(left, top, label, resultString, Consts.MainWindowSmallLeftNotScaleFrom,
                                            Consts.MainWindowSmallTopInGameNotScaleFrom, true, true, width, 10);
                }

                // The rank box sits at a fixed 290 units below the window top, however many reward
                // lines were drawn.
                top = Consts.MainWindowSmallTopInGame + 290;
                missionBox = CommonGameObject.Instance.MenuAndGameTextures[
                    "GUI/Textures/Menu3/MenuNewRankBox"];
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft, top, missionBox.width,
                                                   missionBox.height, Consts.MainWindowSmallLeftNotScaleFrom,
                                                   Consts.MainWindowSmallTopInGameNotScaleFrom);
                GUI.DrawTexture(rect, missionBox);

                top += 18;

                // With a changed rank it shows the new rank and, when the promotion unlocks
                // helicopters, a second box 52 units lower listing their short names joined by ",
                // ". With no rank change it shows the experience progress line.
                if (newRank != oldRank) {
                    label = LocalizationManager.ToLocalizedString(LocalizationKey.NewRankAchieved) + ":";
                    resultString = RankHelper.GetRankString(newRank);
                    DrawStatisticsParameter(left, top, label, resultString, Consts.MainWindowSmallLeftNotScaleFrom,
                                            Consts.MainWindowSmallTopInGameNotScaleFrom, true, true, width, 10);

                    HelicopterModelType[] newHelicopters = RankHelper.GetNewHelicoptersForRank(oldRank, newRank);
                    if (newHelicopters.Length > 0) {
                        top += 52;
                        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft, top, missionBox.width,
                                                           missionBox.height, Consts.MainWindowSmallLeftNotScaleFrom,
                                                           Consts.MainWindowSmallTopInGameNotScaleFrom);
                        GUI.DrawTexture(rect, missionBox);
                        label = LocalizationManager.ToLocalizedString(LocalizationKey.YouOpenedNextHelicopters) + ":";
                        resultString = string.Empty;
                        for (int i = 0; i < newHelicopters.Length; i++) {
                            HelicopterModelType helicopterModelType = newHelicopters[i];
                            resultString += HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(
                                helicopterModelType).ShortName;
                            if (i != newHelicopters.Length - 1) {
                                resultString += ", ";
                            }
                        }

                        top += 18;
                        DrawStatisticsParameter(left, top, label, resultString, Consts.MainWindowSmallLeftNotScaleFrom,
                                                Consts.MainWindowSmallTopInGameNotScaleFrom, true, true, width, 10);
                    }
                } else {
                    DrawExperienceLine(left, top, Consts.MainWindowSmallLeftNotScaleFrom, Consts.MainWindowSmallTopInGameNotScaleFrom, null, null);
                }
            }

            public static void DrawMissionImageAtWindowSmall(Texture image) {
                int left = Consts.MainWindowSmallLeft;
                int top = 59;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 2, top + 127, image.width, image.height,
                                                        Consts.MainWindowSmallLeftNotScaleFrom,
                                                        Consts.MainWindowSmallTopNotScaleFrom);
                GUI.DrawTexture(rect, image);
            }

            public static void DrawNavigationLine() {
                Texture texture =
                    CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconsBackLine"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, Version.IsMobileOs
                                                                                            ? Consts.CornersBackLineTop
                                                                                            : (DialogsHelper.CurrentDialog ==
                                                                                               GameDialog.MainMenu
                                                                                                   ? Consts.CornersBackLineTop + 5
                                                                                                   : Consts.CornersBackLineTop),
                                                        texture.width, texture.height);
                GUI.DrawTexture(rect, texture);
            }

            /// <summary>
            /// Draws the in-game options window and writes changed values straight back to the
            /// profile and Options on each draw. Rows are 91 units apart inside a vertical slider
            /// 463 units tall. With a joystick connected the content grows to 938 units for the
            /// joystick section and the width becomes 695. Numeric values are truncated before
            /// storing, and two-state options use a 0..1 slider read with a 0.5 threshold. The
            /// scroll hint and Defaults button are drawn after EndSlider, so they stay in place
            /// while the list scrolls.
            /// </summary>
            public static void DrawOptionsBox(GuiMenuSlider slider) {
                bool isJoystickConnected = JoystickAxis.IsJoystickConnected;

                string label = LocalizationManager.ToLocalizedString(LocalizationKey.Options);
                DrawMainWindowSmall(label, true);

                const int surroundingTop = 50;
                const int listHeight = 463;
                const int joystickHeight = 938;

                int width = isJoystickConnected
                                ? 695
                                : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuMainWindowSmall"].width;
                slider.BeginSlider(Consts.MainWindowSmallLeft, Consts.MainWindowSmallTopInGame + surroundingTop, width, listHeight,
                                   Consts.MainWindowSmallLeftNotScaleFrom, Consts.MainWindowSmallTopInGameNotScaleFrom, 0, 0, width,
                                   isJoystickConnected ? joystickHeight : listHeight, GuiMenuSliderType.Vertical,
                                   ScaleType.ScalePosition, ScaleType.ScalePosition);
                int lineY = 0;
                const int leftLineX = 20;
                const int rightLineX = 373;
                const int middleLineX = 115;
                const int lineIncrementY = 91;

                //language
                LanguageHelper.DrawLanguageSlider(lineY, middleLineX, true, false);
                lineY += lineIncrementY;

                const float min = 1f;
                const float max = 8f;

                //accelerometer horizontal sensitivity
                float valueAccelHor = Profile.ProfileData.AccelerometerHorizontalSensitivity;
                label = LocalizationManager.ToLocalizedString(
                    LocalizationKey.AccelerometerHorizontalSensitivity);
                DrawSlider(leftLineX, lineY, label, valueAccelHor.ToString(), ref valueAccelHor, min, max, false, false,
                           null, true);
                // Truncates to one decimal before storing: 3.47 becomes 34.7, then 34, then 3.4.
                // The range 1 to 8 keeps the value positive, so the int cast always rounds down.
                Profile.ProfileData.AccelerometerHorizontalSensitivity = (int)(valueAccelHor * 10) / 10f;

                //accelerometer vertical sensitivity
                var valueAccelVert = Profile.ProfileData.AccelerometerVerticalSensitivity;
                label = LocalizationManager.ToLocalizedString(
                    LocalizationKey.AccelerometerVerticalSensitivity);
                DrawSlider(rightLineX, lineY, label, valueAccelVert.ToString(), ref valueAccelVert, min, max, false,
                           false,
                           null, true);
                Profile.ProfileData.AccelerometerVerticalSensitivity = (int)(valueAccelVert * 10) / 10f;

                lineY += lineIncrementY;

                //mouse sensitivity
                if (!Version.IsMobileOs) {
                    var value = Profile.ProfileData.MouseSensitivity;
                    label = LocalizationManager.ToLocalizedString(LocalizationKey.MouseSensitivity);
                    // Mouse sensitivity appears only on non-mobile builds. It ranges from 0.1 to 1
                    // and keeps two decimals, so 0.456 is stored as 0.45.
                    DrawSlider(middleLineX, lineY, label, value.ToString(), ref value, 0.1f, 1f,
                               true, false);
                    Profile.ProfileData.MouseSensitivity = (int)(value * 100) / 100f;
                    lineY += lineIncrementY;
                }

                //Hit effects
                float value1 = Options.UseHitEffects ? 1 : 0;
                // Hit effects use a 0..1 slider as a toggle. The text shows Yes or No from the
                // current setting, and a slider value above 0.5 turns the option on.
                DrawSlider(leftLineX, lineY,
                           LocalizationManager.ToLocalizedString(LocalizationKey.UseHitEffects),
                           Options.UseHitEffects
                               ? LocalizationManager.ToLocalizedString(LocalizationKey.Yes)
                               : LocalizationManager.ToLocalizedString(LocalizationKey.No), ref value1, 0, 1, false, false,
                           null, true);
                bool isTrue = value1 > 0.5f;
                Options.UseHitEffects = isTrue;

                // Control mode is shown on non-PC builds; the slider maps to 0 (Arcade) or 1
                // (Simulator) with the same 0.5 threshold.
                bool isMobileDevice = !Version.IsPc;
                if (isMobileDevice) {
                    float value = Options.ControlType;
                    DrawSlider(rightLineX, lineY,
                               LocalizationManager.ToLocalizedString(LocalizationKey.ControlMode),
                               Options.ControlType == 0
                                   ? LocalizationManager.ToLocalizedString(LocalizationKey.Arcade)
                                   : LocalizationManager.ToLocalizedString(LocalizationKey.Simulator), ref value, 0, 1,
                               false, false, null, true);
                    Options.ControlType = value > 0.5f ? 1 : 0;
                    lineY += lineIncrementY;
                }

                //sound
                var valueSound = Profile.ProfileData.SoundVolume;
                label = LocalizationManager.ToLocalizedString(LocalizationKey.Sound);
                // Sound is displayed as an integer from 0 to 100 but stored as the raw 0..1 slider
                // value.
                DrawSlider(middleLineX, lineY, label,
                           ((int)(Profile.ProfileData.SoundVolume * 100)).ToString(), ref valueSound, 0, 1, true, false);
                Profile.ProfileData.SoundVolume = valueSound;

                // The joystick section is drawn inside the same slider, below the sound row.
                if (isJoystickConnected) {
                    DrawJoystickControl(lineY);
                }

                slider.EndSlider();

                DrawScrollHint(slider);

                DrawOptionsBoxDefaultButton();
            }

            /// <summary>
            /// Draws the top-right status bar from right to left: gold, then silver 20 units
            /// further left, both ending at x 940, then the pilot name 60 units further left. Click
            /// areas (purchase page for money, profile page for the name) use widths cached on the
            /// previous draw, since a group's width is known only after it is drawn. For example,
            /// gold taking 100 and silver 120 leave nameY at 700 and moneyWidth at 240.
            /// </summary>
            public static void DrawPlayerStatusBarInfo() {
                const int delta = 60;

                int nameY = 940;
                DrawPlayerStatusBarInfoButton(nameY - moneyWidth, nameY, GoToPurchasePage);
                int oldY = nameY;
                nameY -= DrawPlayerStatusBarInfoParameter(nameY,
                                                          CommonGameObject.Instance.MenuAndGameTextures[
                                                              "GUI/Textures/Menu3/MenuGoldBig"],
                                                          MoneyHelper.GetFormattedMoneyString(Profile.Pilot.Gold),
                                                          ColorHelper.OrangeColor);
                nameY -= 20;
                nameY -= DrawPlayerStatusBarInfoParameter(nameY,
                                                          CommonGameObject.Instance.MenuAndGameTextures[
                                                              "GUI/Textures/Menu3/MenuSilverBig"],
                                                          MoneyHelper.GetFormattedMoneyString(Profile.Pilot.Money),
                                                          ColorHelper.LightGreyColor);
                moneyWidth = oldY - nameY;

                nameY -= delta;
                DrawPlayerStatusBarInfoButton(nameY - pilotNameWidth, nameY, GoToProfilePage);
                oldY = nameY;
                nameY -= DrawPlayerStatusBarInfoParameter(nameY,
                                                          GuiMenuManager.Instance.MainMenuTextures[
                                                              "GUI/Textures/Menu3/MenuPlayerName"],
                                                          Profile.Pilot.DisplayedName, ColorHelper.DarkGreyColor);
                pilotNameWidth = oldY - nameY;
            }

            /// <summary>
            /// Reward screen: a congratulations box, the rewards list and a single Next icon that
            /// calls onNextClick. With more than one reward the box is shorter (82 instead of 90)
            /// and the text and list move up (list at +87 instead of +110).
            /// </summary>
            public static void DrawPresentReward(System.Collections.Generic.List<RewardBase> rewards,
                                                 Delegates.DelegateWithoutParameters onNextClick, GuiMenuSlider slider) {
                string label = LocalizationManager.ToLocalizedString(LocalizationKey.WellDone).ToUpper();
                DrawMainWindowSmall(label, true);

                bool isListLong = rewards.Count > 1;

                int top = Consts.MainWindowSmallTopInGame + (isListLong ? 57 : 64);
                Texture missionBox =
                    CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuMissionBox"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft, top, missionBox.width,
                                                        isListLong ? 82 : 90, Consts.MainWindowSmallLeftNotScaleFrom,
                                                        Consts.MainWindowSmallTopInGameNotScaleFrom);
                GUI.DrawTexture(rect, missionBox);

                GUIStyle style = StyleHelper.LabelStyle;
                FontHelper.SetFontSize(FontSize.Pt30);
                style.alignment = TextAnchor.UpperLeft;
                style.normal.textColor = ColorHelper.AlmostWhiteColor;

                const int deltaX = 20;
                label = LocalizationManager.ToLocalizedString(LocalizationKey.Congradulations);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft + deltaX,
                                                   isListLong ? top + 8 : top + 11, missionBox.width, missionBox.height,
                                                   Consts.MainWindowSmallLeftNotScaleFrom,
                                                   Consts.MainWindowSmallTopInGameNotScaleFrom);
                LabelHelper.GuiLabel(rect, label, style);

                label = LocalizationManager.ToLocalizedString(LocalizationKey.IssuedNextRewards) + ":";
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft + deltaX,
                                                   isListLong ? top + 42 : top + 45, missionBox.width, missionBox.height,
                                                   Consts.MainWindowSmallLeftNotScaleFrom,
                                                   Consts.MainWindowSmallTopInGameNotScaleFrom);
                LabelHelper.GuiLabel(rect, label, style);

                DrawListOfRewards(rewards, slider, Consts.MainWindowSmallLeft + 30, isListLong ? top + 87 : top + 110,
                                  Consts.MainWindowSmallLeftNotScaleFrom, Consts.MainWindowSmallTopInGameNotScaleFrom);

                DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconNext"],
                         LocalizationManager.ToLocalizedString(LocalizationKey.Next).ToUpper(), onNextClick, 0, 1, true);
            }

            /// <summary>
            /// Pilot info panel texture at the given offset from its anchors.
            /// </summary>
            public static void DrawProfileInfoTexture(int leftNotScaleFrom, int topNotScaleFrom, int leftOffset, int topOffset) {
                Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuPilotInfo"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftOffset, topOffset, texture.width,
                                                        texture.height, leftNotScaleFrom, topNotScaleFrom);
                GUI.DrawTexture(rect, texture);
            }

            /// <summary>
            /// Cover texture over a profile item, placed at container plus offset and anchored at
            /// the container.
            /// </summary>
            public static void DrawProfileItemCover(int containerLeft, int containerTop, int leftOffset, int topOffset,
                                                    float opacity = 1) {
                ColorHelper.SetOpacity(opacity);
                Texture texture = CommonGameObject.Instance.MenuAndGameTextures[
                    "GUI/Textures/Menu3/MenuProfileItemCover"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, containerLeft + leftOffset, containerTop + topOffset,
                                                        texture.width, texture.height, containerLeft, containerTop);
                GUI.DrawTexture(rect, texture);
                ColorHelper.SetOpacity(1);
            }

            /// <summary>
            /// Name right-aligned in a 500-wide box whose right edge is 635 units from leftOffset;
            /// orange when isOrange is true, light blue otherwise.
            /// </summary>
            public static void DrawProfilePilotName(string label, int leftNotScaleFrom, int topNotScaleFrom, int leftOffset,
                                                    int topOffset, float opacity = 1, bool isOrange = false) {
                ColorHelper.SetOpacity(opacity);
                const int right = 635;
                const int width = 500;
                int left = leftOffset + right - width;
                int top = topOffset + Consts.ProfileItemFirstLineTopOffset;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, 100, leftNotScaleFrom,
                                                        topNotScaleFrom);
                GUIStyle style = GuiMenuManager.Instance.LabelStyle;
                style.normal.textColor = isOrange ? ColorHelper.OrangeColor : ColorHelper.LightBlueColor;
                style.alignment = TextAnchor.UpperRight;
                LabelHelper.GuiLabel(rect, label, style);
                ColorHelper.SetOpacity(1);
            }

            /// <summary>
            /// Rank name on the first line, 230 units right of leftOffset.
            /// </summary>
            public static void DrawProfileRankLabel(Rank rank, int leftNotScaleFrom, int topNotScaleFrom, int leftOffset,
                                                    int topOffset, float opacity = 1) {
                ColorHelper.SetOpacity(opacity);
                string rankString = RankHelper.GetRankString(rank);
                int left = leftOffset + 230;
                int top = topOffset + Consts.ProfileItemFirstLineTopOffset;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, 500, 100, leftNotScaleFrom, topNotScaleFrom);
                GUIStyle style = GuiMenuManager.Instance.LabelStyle;
                style.normal.textColor = ColorHelper.LightBlueColor;
                LabelHelper.GuiLabel(rect, rankString, style);
                ColorHelper.SetOpacity(1);
            }

            /// <summary>
            /// Rank insignia centred on the point (leftOffset + 98, topOffset + 35).
            /// </summary>
            public static void DrawProfileRankTexture(Rank rank, int leftNotScaleFrom, int topNotScaleFrom, int leftOffset,
                                                      int topOffset, float opacity = 1) {
                ColorHelper.SetOpacity(opacity);
                Texture texture = RankHelper.GetTextureOfRank(rank);
                int left = leftOffset + 98 - texture.width / 2;
                int top = topOffset + 35 - texture.height / 2;
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texture.width, texture.height, leftNotScaleFrom,
                                                        topNotScaleFrom);
                GUI.DrawTexture(rect, texture);
                ColorHelper.SetOpacity(1);
            }

            /// <summary>
            /// Right-side button with defaults. It forwards with isRight true and no orange label,
            /// central style or left texture.
            /// </summary>
            public static void DrawRightButtonOnAnyWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters,
                                                          string label, int windowLeft, int windowTop,
                                                          int containerLeftNotScaleFrom = -1, int containerTopNotScaleFrom = -1,
                                                          int buttonLeftOffset = 0, int buttonTopOffset = 0,
                                                          TextAnchor textAnchor = TextAnchor.UpperCenter,
                                                          bool isEnabled = true, bool createButtonAnyway = false,
                                                          bool invertEnabledColor = false, bool isMarked = false) {
                DrawRightButtonsOnAnyWindow(onClick, parameters, label, windowLeft, windowTop, containerLeftNotScaleFrom,
                                            containerTopNotScaleFrom, buttonLeftOffset, buttonTopOffset, true, textAnchor,
                                            false, false, isEnabled, createButtonAnyway, isMarked, invertEnabledColor, false);
            }

            /// <summary>
            /// Right button of the big main window at the window's standard bottom-right offsets.
            /// </summary>
            public static void DrawRightButtonOnMainWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters,
                                                           string label, bool isEnabled = true, bool invertEnabledColor = false,
                                                           bool isMarked = false, bool createButtonAnyway = false) {
                DrawRightButtonOnAnyWindow(onClick, parameters, label, 120, 63, Consts.MainWindowLeftNotScaleFrom,
                                           Consts.MainWindowTopNotScaleFrom, Consts.MainWindowRightButtonLeftOffset,
                                           Consts.MainWindowRightButtonTopOffset, TextAnchor.UpperCenter, isEnabled,
                                           createButtonAnyway, invertEnabledColor, isMarked);
            }

            /// <summary>
            /// Right button of the small window, at its menu or in-game position.
            /// </summary>
            public static void DrawRightButtonOnMainWindowSmall(Delegates.DelegateWithManyParameters onClick, object[] parameters,
                                                                string label, bool isEnabled = true, bool inGame = false) {
                DrawRightButtonOnAnyWindow(onClick, parameters, label, Consts.MainWindowSmallLeft,
                                           inGame ? Consts.MainWindowSmallTopInGame : 59,
                                           Consts.MainWindowSmallLeftNotScaleFrom,
                                           inGame ? Consts.MainWindowSmallTopInGameNotScaleFrom : Consts.MainWindowSmallTopNotScaleFrom,
                                           Consts.MainWindowSmallRightButtonLeftOffset, Consts.MainWindowSmallRightButtonTopOffset,
                                           TextAnchor.UpperCenter, isEnabled);
            }

            /// <summary>
            /// Shared implementation for window buttons. The texture is chosen by precedence: right
            /// or left shape (each with a marked variant), then backSlash's left-button texture,
            /// then the orange confirm label, then the central confirm button, so a later flag
            /// overrides an earlier choice. When enabled, a hit area reaching 30 units above and 15
            /// below the texture is registered. The label is bright (orange when isOrangeLabel)
            /// when isEnabled differs from invertEnabledColor, and dark grey when they are equal.
            /// </summary>
            public static void DrawRightButtonsOnAnyWindow(Delegates.DelegateWithManyParameters onClick,
                                                           object[] parameters, string label,
                                                           int windowLeft, int windowTop, int containerLeftNotScaleFrom,
                                                           int containerTopNotScaleFrom, int buttonLeftOffset, int buttonTopOffset,
                                                           bool isRight, TextAnchor textAnchor, bool isOrangeLabel = false,
                                                           bool isCentralButton = false, bool isEnabled = true,
                                                           bool createButtonAnyway = false, bool isMarked = false,
                                                           bool invertEnabledColor = false, bool backSlash = false) {
                FontHelper.SetFontSize(FontSize.Pt30);
                Texture texture = isRight
                                        ? (isMarked
                                               ? CommonGameObject.Instance.MenuAndGameTextures[
                                                   "GUI/Textures/Menu3/MenuRightButtonMarked"]
                                               : CommonGameObject.Instance.MenuAndGameTextures[
                                                   "GUI/Textures/Menu3/MenuRightButton"])
                                        : (isMarked
                                               ? CommonGameObject.Instance.MenuAndGameTextures[
                                                   "GUI/Textures/Menu3/MenuRightLeftButtonMarked"]
                                               : CommonGameObject.Instance.MenuAndGameTextures[
                                                   "GUI/Textures/Menu3/MenuRightLeftButton"]);
                if (backSlash) {
                    texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuLeftButton"];
                }
                if (isOrangeLabel) {
                    texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuConfirmLabel"];
                }
                if (isCentralButton) {
                    texture = isMarked
                                  ? CommonGameObject.Instance.MenuAndGameTextures[
                                      "GUI/Textures/Menu3/MenuConfirmButtonMarked"]
                                  : CommonGameObject.Instance.MenuAndGameTextures[
                                      "GUI/Textures/Menu3/MenuConfirmButton"];
                }

                Rect rect;
                if (isEnabled) {
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, windowLeft + buttonLeftOffset, windowTop + buttonTopOffset - 30,
                                                       texture.width, texture.height + 45, containerLeftNotScaleFrom,
                                                       containerTopNotScaleFrom);
                    // A marked button keeps its marked texture even when the button returns true;
                    // an unmarked one swaps in the pushed texture for its shape.
                    if (ButtonHelper.Button(rect, onClick, parameters, null, null, true, createButtonAnyway) && !isMarked) {
                        texture = isRight
                                      ? CommonGameObject.Instance.MenuAndGameTextures[
                                          "GUI/Textures/Menu3/MenuRightButtonPushed"]
                                      : CommonGameObject.Instance.MenuAndGameTextures[
                                          "GUI/Textures/Menu3/MenuRightLeftButtonPushed"];
                        if (backSlash) {
                            texture = CommonGameObject.Instance.MenuAndGameTextures[
                                "GUI/Textures/Menu3/MenuLeftButtonPushed"];
                        }
                        if (isCentralButton) {
                            texture = CommonGameObject.Instance.MenuAndGameTextures[
                                "GUI/Textures/Menu3/MenuConfirmButtonPushed"];
                        }
                    }
                }

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, windowLeft + buttonLeftOffset, windowTop + buttonTopOffset,
                                                   texture.width, texture.height, containerLeftNotScaleFrom,
                                                   containerTopNotScaleFrom);
                GUI.DrawTexture(rect, texture);

                var style = StyleHelper.LabelStyle;
                if (isEnabled && !invertEnabledColor || !isEnabled && invertEnabledColor) {
                    style.normal.textColor = isOrangeLabel ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor;
                } else {
                    style.normal.textColor = ColorHelper.DarkGreyColor;
                }
                style.alignment = textAnchor;

                // Label box by anchor. Centred labels span the texture width plus 20 on right
                // buttons and minus 20 on left ones. Left-anchored labels start 38 units in.
                // Right-anchored labels lose 20 units of width.
                int bottomX = textAnchor == TextAnchor.UpperCenter
                                  ? windowLeft + buttonLeftOffset
                                  : (textAnchor == TextAnchor.UpperLeft
                                         ? windowLeft + buttonLeftOffset + 38
                                         : windowLeft + buttonLeftOffset);
                int bottomX2 = textAnchor == TextAnchor.UpperCenter
                                   ? texture.width + (isRight ? 20 : -20)
                                   : (textAnchor == TextAnchor.UpperRight ? texture.width - 20 : texture.width);

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, bottomX, windowTop + buttonTopOffset + Consts.MainWindowBottomButtonNameTopOffset,
                                                   bottomX2, texture.height, containerLeftNotScaleFrom, containerTopNotScaleFrom);
                LabelHelper.GuiLabel(rect, label, style);
            }

            /// <summary>
            /// Left-shaped button without the left-button texture; forwards with isRight false and
            /// backSlash left at false.
            /// </summary>
            public static void DrawRightLeftButtonOnAnyWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters,
                                                              string label, int windowLeft, int windowTop,
                                                              int containerLeftNotScaleFrom, int containerTopNotScaleFrom,
                                                              int buttonLeftOffset, int buttonTopOffset, TextAnchor textAnchor,
                                                              bool isOrangeLabel = false, bool isCentralButton = false,
                                                              bool isEnabled = true, bool createButtonAnyway = false,
                                                              bool invertEnabledColor = false, bool isMarked = false) {
                DrawRightButtonsOnAnyWindow(onClick, parameters, label, windowLeft, windowTop, containerLeftNotScaleFrom,
                                            containerTopNotScaleFrom, buttonLeftOffset, buttonTopOffset, false, textAnchor,
                                            isOrangeLabel, isCentralButton, isEnabled, createButtonAnyway, isMarked,
                                            invertEnabledColor);
            }

            /// <summary>
            /// Left-shaped button at the main window's standard bottom-left offset.
            /// </summary>
            public static void DrawRightLeftButtonOnMainWindow(Delegates.DelegateWithManyParameters onClick, object[] parameters,
                                                               string label, bool invertEnabledColor = false,
                                                               bool isMarked = false, bool createButtonAnyway = false,
                                                               bool isEnabled = true) {
                DrawRightLeftButtonOnAnyWindow(onClick, parameters, label, 120, 63, Consts.MainWindowLeftNotScaleFrom,
                                               Consts.MainWindowTopNotScaleFrom, Consts.MainWindowRightLeftButtonLeftOffset,
                                               Consts.MainWindowRightButtonTopOffset, TextAnchor.UpperCenter, false, false, isEnabled,
                                               createButtonAnyway, invertEnabledColor, isMarked);
            }

            /// <summary>
            /// Draws two buttons, or three with drawCenterButton, as a group whose origin is also
            /// its anchor. Without the centre button, left is at 596 and right at 750. With it, the
            /// group shifts 182 units left: left at 414, the central confirm button at 568 and
            /// right still at 750.
            /// </summary>
            public static void DrawRightLeftButtonsAtCenter(Delegates.DelegateWithManyParameters onClickLeft, object[] parametersLeft,
                                                            string labelLeft, bool isEnabledLeft,
                                                            Delegates.DelegateWithManyParameters onClickRight, object[] parametersRight,
                                                            string labelRight, bool isEnabledRight, int top = 70, bool createButtonAnyway = false,
                                                            bool drawCenterButton = false,
                                                            Delegates.DelegateWithManyParameters onClickCenter = null,
                                                            object[] parametersCenter = null, string labelCenter = null,
                                                            bool isEnabledCenter = true) {
                int left = 596;
                const int locanLeft = 0;
                const int left2 = 154;
                int locanLeft2 = left2;
                const int lefAddition = 182;
                int locanLeft3 = drawCenterButton ? left2 + lefAddition : left2;
                if (drawCenterButton) {
                    left -= lefAddition;
                }

                DrawRightButtonsOnAnyWindow(onClickLeft, parametersLeft, labelLeft, left, top, left, top,
                                            locanLeft, 0, false, TextAnchor.UpperCenter, false, false, isEnabledLeft,
                                            createButtonAnyway);
                if (drawCenterButton) {
                    DrawRightButtonsOnAnyWindow(onClickCenter, parametersCenter, labelCenter, left, top, left, top, locanLeft2, 0,
                                                true, TextAnchor.UpperCenter, false, true, isEnabledCenter, createButtonAnyway);
                }
                DrawRightButtonsOnAnyWindow(onClickRight, parametersRight, labelRight, left, top, left, top, locanLeft3, 0,
                                            true, TextAnchor.UpperCenter, false, false, isEnabledRight, createButtonAnyway);
            }

            /// <summary>
            /// Support-page button in the main window's bottom row at x 49.
            /// </summary>
            public static void DrawSiteButton(bool createButtonAnyway = false, int topOffset = 0) {
                Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuButtonSite"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 49, 63 + Consts.MainWindowRightButtonTopOffset + topOffset,
                                                        texture.width, texture.height,
                                                        Consts.MainWindowLeftNotScaleFrom,
                                                        Consts.MainWindowTopNotScaleFrom);
                GUI.DrawTexture(rect, texture);
                ButtonHelper.Button(rect, GuiMenuCommon.Click.GoToChaosSiteSupport, null, null, null, true, createButtonAnyway);
            }

            /// <summary>
            /// Draws a labelled horizontal slider and writes the new value back through the ref
            /// parameter. The orange label sits at top, the value text starts after the label's
            /// measured width plus 24 units, and the slider sits 37 units lower. An optional hint
            /// is drawn over the track, left- or right-aligned with a 15-unit inset. notOnScroll
            /// switches the anchors from 0 to the main-window anchors.
            /// </summary>
            public static void DrawSlider(int left, int top, string label, string text, ref float value, float minValue,
                                          float maxValue, bool isLong = false, bool isBigSlider = false, string hint = null,
                                          bool isLeftNotRight = true, bool notOnScroll = false) {
                int containerLeft = 0, containerTop = 0;
                if (notOnScroll) {
                    containerLeft = Consts.MainWindowLeftNotScaleFrom;
                    containerTop = Consts.MainWindowTopNotScaleFrom;
                }
                const int delta = 37, labelSpace = 10, textLeftOffset = 14;

                FontHelper.SetFontSize(FontSize.Pt36);
                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.AlmostWhiteColor;

                Rect rect;
                int labelWidth =
                    (int)(style.CalcSize(StyleHelper.GuiContent(label)).x / DeviceMultipliers.SizeMultiplier);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + labelSpace + labelWidth + textLeftOffset,
                                                   top, 500, 100, containerLeft, containerTop);
                if (text != null) {
                    LabelHelper.GuiLabel(rect, text, style);
                }

                Texture texture = isLong
                                        ? CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuSliderBackBig"]
                                        : CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuSliderBack"];

                var horizontalSliderStyle = new GUIStyle(GUI.skin.horizontalSlider);
                // GUIStyle backgrounds take a Texture2D, so the slider textures must be Texture2D
                // for this cast to succeed.
                horizontalSliderStyle.normal.background = (Texture2D)texture;
                // fixedWidth, fixedHeight and padding are in screen pixels, so the design values
                // (58, 50, -8, -7, 4) are multiplied by SizeMultiplier; the paddings are truncated
                // to int.
                horizontalSliderStyle.fixedWidth = texture.width * DeviceMultipliers.SizeMultiplier;
                horizontalSliderStyle.fixedHeight = 58 * DeviceMultipliers.SizeMultiplier;
                horizontalSliderStyle.padding.left = (int)(-8 * DeviceMultipliers.SizeMultiplier);
                horizontalSliderStyle.padding.right = (int)(-7 * DeviceMultipliers.SizeMultiplier);
                horizontalSliderStyle.padding.top = (int)(4 * DeviceMultipliers.SizeMultiplier);

                Texture thumbTexture = isBigSlider
                              ? CommonGameObject.Instance.MenuAndGameTextures[
                                  "GUI/Textures/Menu3/MenuSliderBigThumb"]
                              : CommonGameObject.Instance.MenuAndGameTextures[
                                  "GUI/Textures/Menu3/MenuSliderThumb"];

                var horizontalSliderThumbStyle = new GUIStyle(GUI.skin.horizontalSliderThumb);
                horizontalSliderThumbStyle.normal.background = (Texture2D)thumbTexture;
                horizontalSliderThumbStyle.fixedWidth = thumbTexture.width * DeviceMultipliers.SizeMultiplier;
                horizontalSliderThumbStyle.fixedHeight = 50 * DeviceMultipliers.SizeMultiplier;

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top + delta, texture.width,
                                                   texture.height, containerLeft, containerTop);
                // GUI.HorizontalSlider returns the dragged value; callers such as DrawOptionsBox
                // quantise it before storing.
                value = GUI.HorizontalSlider(rect, value, minValue, maxValue, horizontalSliderStyle,
                                             horizontalSliderThumbStyle);

                if (hint != null) {
                    style.normal.textColor = ColorHelper.LightGreyColor;
                    if (!isLeftNotRight) {
                        style.alignment = TextAnchor.UpperRight;
                    }
                    int delta2 = 15;
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + (isLeftNotRight ? delta2 : 0),
                                                       top + 9 + delta, texture.width - (!isLeftNotRight ? delta2 : 0),
                                                       texture.height, containerLeft, containerTop);
                    LabelHelper.GuiLabel(rect, hint, style);
                }

                style.normal.textColor = ColorHelper.OrangeColor;
                style.alignment = TextAnchor.UpperLeft;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + labelSpace, top, 750, 100, containerLeft,
                                                   containerTop);
                LabelHelper.GuiLabel(rect, label, style);
            }

            /// <summary>
            /// Draws one player's end-of-round statistics card, small or big. Both sizes show an
            /// optional large number, the rank name and a right caption in userColor. The small
            /// card adds a frags/deaths row. The big card adds the rank insignia, a
            /// frags/deaths/crashes row, silver and experience split into base plus bonus, and a
            /// free line built from line1OrangePart and line1WhitePart.
            /// </summary>
            public static void DrawStatisticsItem(bool isMine, bool isBig, int topOffset, string number, Rank rank,
                                                  string captionRight, Color userColor, int earnedMoney,
                                                  int earnedExperience, int frags, int death, string line1OrangePart = null,
                                                  string line1WhitePart = null) {
                string rankString = RankHelper.GetRankString(rank);

                Texture texture = isBig
                                        ? CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuStatisticsBig4Lines"]
                                        : CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuStatisticsSmall"];
                int top = topOffset;

                var left = 0;
                var containerLeft = 0;
                var containerTop = 0;

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texture.width, texture.height,
                                                        containerLeft, containerTop);
                GUI.DrawTexture(rect, texture);

                GUIStyle style = StyleHelper.LabelStyle;

                if (isBig) {
                    DrawProfileRankTexture(rank, containerLeft, containerTop, left + 27, top);
                }

                if (!string.IsNullOrEmpty(number)) {
                    FontHelper.SetFontSize(FontSize.Pt72);
                    // For multipliers strictly between 0.9 and 0.94, the large number uses
                    // FontGost58. Assigning GUI.skin.font changes the font for later drawing until
                    // something sets it again.
                    if (DeviceMultipliers.SizeMultiplier < 0.94f && DeviceMultipliers.SizeMultiplier > 0.9f) {
                        GUI.skin.font = CommonGameObject.Instance.FontGost58;
                    }
                    // Above multiplier 1, the number moves down by (multiplier - 1) × 30 units;
                    // 1.5 gives 15.
                    int deltaT = DeviceMultipliers.SizeMultiplier > 1
                                     ? (int)((DeviceMultipliers.SizeMultiplier - 1) * 30)
                                     : 0;
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + 15,
                                                       top + (isBig ? -4 : -8) + deltaT, 500, 200, containerLeft,
                                                       containerTop);
                    style.normal.textColor = isMine ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor;
                    LabelHelper.GuiLabel(rect, number, style);
                }

                // Small card: the rank is right-aligned ending at x 540 and the caption starts at
                // x 550.
                if (!isBig) {
                    const int leftwing = 10;
                    int width = 550;

                    if (!string.IsNullOrEmpty(rankString)) {
                        FontHelper.SetFontSize(FontSize.Pt36);
                        int left2 = width - leftwing;
                        int width2 = 500;
                        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + left2 - width2, top + 9, width2, 100,
                                                           containerLeft, containerTop);
                        style.normal.textColor = ColorHelper.LightGreyColor;
                        style.alignment = TextAnchor.UpperRight;
                        LabelHelper.GuiLabel(rect, rankString, style);
                    }

                    if (!string.IsNullOrEmpty(captionRight)) {
                        FontHelper.SetFontSize(FontSize.Pt36);
                        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + width, top + 9, 500, 100, containerLeft,
                                                           containerTop);
                        style.normal.textColor = userColor;
                        style.alignment = TextAnchor.UpperLeft;
                        LabelHelper.GuiLabel(rect, captionRight, style);
                    }
                } else {
                    // Big card: the rank starts at x 245, right of the insignia, and the caption
                    // is right-aligned ending at x 647.
                    if (!string.IsNullOrEmpty(rankString)) {
                        FontHelper.SetFontSize(FontSize.Pt36);
                        const int leftwing = 245;
                        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + leftwing, top + 9, 500, 100, containerLeft,
                                                           containerTop);
                        style.normal.textColor = ColorHelper.LightGreyColor;
                        LabelHelper.GuiLabel(rect, rankString, style);
                    }

                    if (!string.IsNullOrEmpty(captionRight)) {
                        FontHelper.SetFontSize(FontSize.Pt36);
                        int left2 = left + 647;
                        int width2 = 500;
                        int width = left2 - width2;
                        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, width, top + 9, width2, 100, containerLeft,
                                                           containerTop);
                        style.normal.textColor = userColor;
                        style.alignment = TextAnchor.UpperRight;
                        LabelHelper.GuiLabel(rect, captionRight, style);
                    }
                }

                FontHelper.SetFontSize(FontSize.Pt30);
                // Row offset below the card top is 68 on big cards and 12 on small ones; small
                // cards start their row at x 82.
                int vertiscaller = isBig ? 68 : 12;
                style.alignment = TextAnchor.UpperLeft;
                int increment = 28;
                int left3 = isBig ? 33 : 82;

                string label, value;
                if (isBig) {
                    const int topPadding = 49;
                    left3 = fragsAndDeathsLeftOffset;
                    label = LocalizationManager.ToLocalizedString(LocalizationKey.Frags);
                    value = frags.ToString();
                    left3 += DrawStatisticsParameter(left + left3, top + vertiscaller, label, value, containerLeft, containerTop,
                                                     true, false, 700, 10);
                    left3 += increment;

                    // Crashes this round are the profile's crash total minus the count stored at
                    // round start. The deaths shown exclude them (death - crashes). With no
                    // GameContent instance, crashes count as 0.
                    int deaths = 0;
                    if (GameContent.Instance != null) {
                        deaths = Profile.Pilot.Crashes - GameContent.Instance.MyCrashesByThisRound;
                    }

                    label = LocalizationManager.ToLocalizedString(LocalizationKey.Deaths);
                    value = "" + (death - deaths);
                    left3 += DrawStatisticsParameter(left + left3, top + vertiscaller, label, value, containerLeft, containerTop,
                                                     true, false, 700, 10);
                    left3 += increment;

                    label = LocalizationManager.ToLocalizedString(LocalizationKey.Crashes);
                    value = "" + deaths;
                    left3 += DrawStatisticsParameter(left + left3, top + vertiscaller, label, value, containerLeft, containerTop,
                                                     true, false, 700, 10);

                    // Recentres the row for the next draw: the new start is half the space left in
                    // 700 after the row's measured width. For example, a row 400 wide gives (700 -
                    // 400) / 2 = 150.
                    fragsAndDeathsLeftOffset = (700 - (left3 - fragsAndDeathsLeftOffset)) / 2;

                    vertiscaller += topPadding;

                    var helicopterModelType =
                        HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType);
                    bool isGold = helicopterModelType.IsGold;
                    bool silverPackInstalled = UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Silver);
                    int normalSilverBonus = isGold ? helicopterModelType.MoneyBonusInPercentage : 0;
                    // The pack bonus is a whole percentage taken from the boost multiplier, so 1.2
                    // gives 20. The model's own bonus counts only for gold helicopters.
                    int underpackSilverBonus =
                        Mathf.RoundToInt(silverPackInstalled
                                             ? (HelicopterBoosts.GetMoneyPercentage() - 1)*
                                               100
                                             : 0);

                    label = LocalizationManager.ToLocalizedString(LocalizationKey.Silver);
                    // Works back to the base amount as earned / (1 + total bonus). For example,
                    // 1300 earned with a 30% total bonus gives 1000. When a bonus applies, the
                    // percentage and the 1300 total follow the base amount.
                    int moneyEarned = (int)(earnedMoney / (1 + normalSilverBonus / 100f + underpackSilverBonus / 100f));
                    value = MoneyHelper.GetFormattedMoneyString(moneyEarned);

                    if (isGold || silverPackInstalled) {
                        value += string.Format(" + {0}% {1} = {2}", (normalSilverBonus + underpackSilverBonus),
                                               LocalizationManager.ToLocalizedString(LocalizationKey.Bonus).ToLower(),
                                               MoneyHelper.GetFormattedMoneyString(earnedMoney));
                    }

                    DrawStatisticsParameter(left, top + vertiscaller, label, value, containerLeft, containerTop, true, true, 700,
                                            10);

                    vertiscaller += topPadding;

                    bool xpPackInstalled = UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Xp);
                    int normalXpBonus = isGold ? helicopterModelType.ExperienceBonusInPercentage : 0;
                    int underpackXpBonus =
                        Mathf.RoundToInt(xpPackInstalled ? (HelicopterBoosts.GetExperiencePercentage() - 1)*100 : 0);

                    label = LocalizationManager.ToLocalizedString(LocalizationKey.Experience);
                    // Same back-computation for experience, using the model's XP bonus and the XP
                    // pack.
                    int xpEarned = (int)(earnedExperience / (1 + normalXpBonus / 100f + underpackXpBonus / 100f));
                    value = MoneyHelper.GetFormattedMoneyString(xpEarned);

                    if (isGold || xpPackInstalled) {
                        value += string.Format(" + {0}% {1} = {2}", (normalXpBonus + underpackXpBonus),
                                               LocalizationManager.ToLocalizedString(LocalizationKey.Bonus).ToLower(),
                                               MoneyHelper.GetFormattedMoneyString(earnedExperience));
                    }

                    DrawStatisticsParameter(left, top + vertiscaller, label, value, containerLeft, containerTop, true, true, 700,
                                            10);

                    vertiscaller += topPadding;

                    DrawStatisticsParameter(left, top + vertiscaller, line1OrangePart, line1WhitePart, containerLeft,
                                            containerTop, true, true, 700, 10);
                } else {
                    label = LocalizationManager.ToLocalizedString(LocalizationKey.Frags);
                    value = frags.ToString();
                    left3 += DrawStatisticsParameter(left + left3, top + vertiscaller, label, value, containerLeft, containerTop,
                                                     true, false, 700, 10);
                    left3 += increment;

                    label = LocalizationManager.ToLocalizedString(LocalizationKey.Deaths);
                    value = "" + death;
                    left3 += DrawStatisticsParameter(left + left3, top + vertiscaller, label, value, containerLeft, containerTop,
                                                     true, false, 700, 10);
                }
            }

            /// <summary>
            /// Draws an orange name followed, spacing units later, by a near-white value. It
            /// returns name width + value width + spacing whether or not the value is drawn, so
            /// callers can chain items on one row. With isCentered the pair is centred in
            /// widthForCentred: widths 80 and 40 in 700 put the name at left + 290 and the value at
            /// left + 380, and the return is 130. A positive nameMaxLength truncates the name
            /// first.
            /// </summary>
            public static int DrawStatisticsParameter(int left, int top, string parameterName, string parameterValue,
                                                      int containerLeft = 0, int containerTop = 0, bool drawValue = true,
                                                      bool isCentered = false, int widthForCentred = 700, int spacing = 10,
                                                      int nameMaxLength = 0) {
                if (nameMaxLength > 0 && parameterName.Length > nameMaxLength) {
                    parameterName = parameterName.Substring(0, nameMaxLength);
                }
                int sumWidth = 0;
                GUIStyle style = StyleHelper.LabelStyle;
                int width1 = (int)(style.CalcSize(StyleHelper.GuiContent(parameterName)).x /
                                   DeviceMultipliers.SizeMultiplier);
                int width2 = (int)(style.CalcSize(StyleHelper.GuiContent(parameterValue)).x /
                                   DeviceMultipliers.SizeMultiplier);
                int sumWidth2 = width1 + width2;
                int left2 = left + (isCentered ? (widthForCentred - sumWidth2) / 2 : 0);

                sumWidth = width1;

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left2, top, 500, 100, containerLeft, containerTop);
                style.normal.textColor = ColorHelper.OrangeColor;
                LabelHelper.GuiLabel(rect, parameterName, style);

                int left3 = left2 + width1 + spacing;
                sumWidth += width2 + spacing;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left3, top, 500, 100, containerLeft, containerTop);
                style.normal.textColor = ColorHelper.AlmostWhiteColor;
                if (drawValue) {
                    LabelHelper.GuiLabel(rect, parameterValue, style);
                }

                return sumWidth;
            }

            /// <summary>
            /// Tile with text instead of an icon and frame. It passes a null icon and the text as
            /// iconString, so DrawIconPart draws the text where the frame would go and the click
            /// area is that text rect.
            /// </summary>
            public static void DrawStringOnIcon(string icon, string label, Delegates.DelegateWithManyParameters onClick, object[] parameters,
                                                int zeroBasedIndex, int numberOfIcons, bool isSelected,
                                                bool semiTransparentIfNotSelected = false, bool isClickable = true,
                                                float opacity = 1, bool semiTransparentLabelIfNotSelected = true,
                                                int paddingLeft = 0, bool onSlider = false, bool isGold = false) {
                Rect rect = DrawIconPart(null, label, zeroBasedIndex, numberOfIcons, isSelected, semiTransparentIfNotSelected,
                                         isClickable, opacity, semiTransparentLabelIfNotSelected, paddingLeft, onSlider, icon,
                                         false, 0, false, 0, isGold);
                if (isClickable) {
                    ButtonHelper.Button(rect, onClick, parameters);
                }
            }

            /// <summary>
            /// Light-blue text across the top of the screen in a 960-wide rect, scaled in position
            /// and width.
            /// </summary>
            public static void DrawTextAtTheTopOfTheScreen(string label, int leftOffset = 0, bool isCentred = false) {
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, leftOffset, 1, 960, 200, 0, 0);
                GUIStyle style = StyleHelper.LabelStyle;
                style.alignment = isCentred ? TextAnchor.UpperCenter : TextAnchor.UpperLeft;
                style.normal.textColor = ColorHelper.LightBlueColor;
                LabelHelper.GuiLabel(rect, label, style);
            }

            /// <summary>
            /// Title plate at x 164 with its uppercased text 50 units further right. The label top
            /// adds TopButtonsLabelTopOffset after multiplying it by SizeMultiplier.
            /// </summary>
            public static void DrawTitle(string title, string hint = null) {
                title = title.ToUpper();
                Texture texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTitle"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 164, Consts.TopButtonsTop, texture.width,
                                                        texture.height, 34);
                GUI.DrawTexture(rect, texture);

                FontHelper.SetFontSize(FontSize.Pt30);
                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.LightBlueColor;
                int top = (int)(Consts.TopButtonsTop + Consts.TopButtonsLabelTopOffset * DeviceMultipliers.SizeMultiplier);

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 214, top, 500, 100, 34, Consts.TopButtonsTop);
                LabelHelper.GuiLabel(rect, title, style);
            }

            /// <summary>
            /// Central confirm-style button at a caller-given position. With drawPrice, the label
            /// is left-anchored and a coin and formatted price follow it: the coin sits at label
            /// width + 51 from the button start and the price text 29 units beyond it. The Left and
            /// Right variants below use 49/27 and 45/25.
            /// </summary>
            public static void DrawTopCentralButton(int left, int top, string label,
                                                    Delegates.DelegateWithManyParameters onClick, bool isEnabled = true,
                                                    bool invertColor = false, bool isMarked = false, bool drawPrice = false,
                                                    int price = 0, bool isGold = true) {
                DrawRightLeftButtonOnAnyWindow(onClick, null, label, left, top, Consts.MainWindowLeftNotScaleFrom, top,
                                               Consts.MainWindowRightLeftCentralButtonLeftOffset, 0,
                                               drawPrice ? TextAnchor.UpperLeft : TextAnchor.UpperCenter,
                                               false, true, isEnabled, false, invertColor, isMarked);
                if (drawPrice) {
                    GUIStyle style = StyleHelper.LabelStyle;
                    int widthString = StyleHelper.GetStringWidth(label, style);
                    widthString += 51;

                    Texture texture = isGold
                                            ? CommonGameObject.Instance.MenuAndGameTextures[
                                                "GUI/Textures/Menu3/MenuGoldSmall"]
                                            : CommonGameObject.Instance.MenuAndGameTextures[
                                                "GUI/Textures/Menu3/MenuSilverSmall"];
                    Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, widthString + left + Consts.MainWindowRightLeftCentralButtonLeftOffset,
                                                            top + 7, texture.width, texture.height,
                                                            Consts.MainWindowLeftNotScaleFrom, top);
                    GUI.DrawTexture(rect, texture);
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 29 + widthString + left + Consts.MainWindowRightLeftCentralButtonLeftOffset,
                                                       top + 3, 500, 100, Consts.MainWindowLeftNotScaleFrom, top);
                    style.normal.textColor = isGold ? ColorHelper.OrangeColor : ColorHelper.LightGreyColor;
                    LabelHelper.GuiLabel(rect, MoneyHelper.GetFormattedMoneyString(price), style);
                }
            }

            public static void DrawTopLeftButton(int left, int top, string label, Delegates.DelegateWithManyParameters onClick,
                                                 bool isEnabled = true, bool invertColor = false, bool isMarked = false,
                                                 bool drawPrice = false, int price = 0, bool isGold = true) {
                DrawRightLeftButtonOnAnyWindow(onClick, null, label, left, top, Consts.MainWindowLeftNotScaleFrom, top,
                                               Consts.MainWindowRightLeftLeftButtonLeftOffset, 0,
                                               drawPrice ? TextAnchor.UpperLeft : TextAnchor.UpperCenter,
                                               false, false, isEnabled, false, invertColor, isMarked);
                if (drawPrice) {
                    GUIStyle style = StyleHelper.LabelStyle;
                    int stringWidth = StyleHelper.GetStringWidth(label, style);
                    stringWidth += 49;

                    Texture texture = isGold
                                            ? CommonGameObject.Instance.MenuAndGameTextures[
                                                "GUI/Textures/Menu3/MenuGoldSmall"]
                                            : CommonGameObject.Instance.MenuAndGameTextures[
                                                "GUI/Textures/Menu3/MenuSilverSmall"];
                    Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, stringWidth + left + Consts.MainWindowRightLeftLeftButtonLeftOffset, top + 7, texture.width,
                                                            texture.height, Consts.MainWindowLeftNotScaleFrom, top);
                    GUI.DrawTexture(rect, texture);
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 27 + stringWidth + left + Consts.MainWindowRightLeftLeftButtonLeftOffset, top + 3,
                                                       500, 100, Consts.MainWindowLeftNotScaleFrom, top);
                    style.normal.textColor = isGold ? ColorHelper.OrangeColor : ColorHelper.LightGreyColor;
                    LabelHelper.GuiLabel(rect, MoneyHelper.GetFormattedMoneyString(price), style);
                }
            }

            public static void DrawTopRightButton(int left, int top, string label, Delegates.DelegateWithManyParameters onClick,
                                                  bool isEnabled = true, bool invertColor = false, bool isMarked = false,
                                                  bool drawPrice = false, int price = 0, bool isGold = true) {
                DrawRightButtonOnAnyWindow(onClick, null, label, left, top, Consts.MainWindowLeftNotScaleFrom, top,
                                           Consts.MainWindowRightButtonLeftOffset, 0,
                                           drawPrice ? TextAnchor.UpperLeft : TextAnchor.UpperCenter,
                                           isEnabled, false, invertColor, isMarked);
                if (drawPrice) {
                    GUIStyle style = StyleHelper.LabelStyle;
                    int widthString = StyleHelper.GetStringWidth(label, style);
                    widthString += 45;

                    Texture texture = isGold
                                            ? CommonGameObject.Instance.MenuAndGameTextures[
                                                "GUI/Textures/Menu3/MenuGoldSmall"]
                                            : CommonGameObject.Instance.MenuAndGameTextures[
                                                "GUI/Textures/Menu3/MenuSilverSmall"];
                    Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, widthString + left + Consts.MainWindowRightButtonLeftOffset,
                                                            top + 7, texture.width, texture.height,
                                                            Consts.MainWindowLeftNotScaleFrom, top);
                    GUI.DrawTexture(rect, texture);
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, widthString + 25 + left + Consts.MainWindowRightButtonLeftOffset,
                                                       top + 3, 500, 100, Consts.MainWindowLeftNotScaleFrom, top);
                    style.normal.textColor = isGold ? ColorHelper.OrangeColor : ColorHelper.LightGreyColor;
                    LabelHelper.GuiLabel(rect, MoneyHelper.GetFormattedMoneyString(price), style);
                }
            }

            /// <summary>
            /// Draws a window's head strip and its uppercased orange caption, right-aligned so it
            /// ends 70 units before the strip's right end. The position follows the window type:
            /// big at (120, 63), small at 59 or at the in-game top. onSlider sets position and
            /// anchors to 0 so the caption is placed in scroll-content coordinates, as
            /// DrawJoystickControl uses it. The long texture moves 3 more units left; small windows
            /// move the strip 1 unit left and big ones 2.
            /// </summary>
            public static void DrawWindowCaption(string label, bool isSmallWindow = false, bool inGame = false,
                                                 int topOffset = 7, bool isLongTexture = false, bool onSlider = false,
                                                 bool showBorder = true) {
                FontHelper.SetFontSize(FontSize.Pt36);

                int left = isSmallWindow ? Consts.MainWindowSmallLeft : 120;
                int top = isSmallWindow ? (inGame ? Consts.MainWindowSmallTopInGame : 59) : 63;
                int containerLeft = isSmallWindow ? Consts.MainWindowSmallLeftNotScaleFrom : Consts.MainWindowLeftNotScaleFrom;
                int containerTop = isSmallWindow
                                       ? (inGame ? Consts.MainWindowSmallTopInGameNotScaleFrom : Consts.MainWindowSmallTopNotScaleFrom)
                                       : Consts.MainWindowTopNotScaleFrom;
                if (onSlider) {
                    left = 0;
                    top = 0;
                    containerLeft = 0;
                    containerTop = 0;
                }

                Texture texture = isLongTexture
                                        ? CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuWindowHeadComplete"]
                                        : CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuMainWindowHead"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowHeadLeft + left + (isLongTexture ? -3 : 0) + (isSmallWindow ? -1 : -2),
                                                        topOffset + top, texture.width, texture.height, containerLeft,
                                                        containerTop);
                if (showBorder) {
                    GUI.DrawTexture(rect, texture);
                }

                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.OrangeColor;
                style.alignment = TextAnchor.UpperRight;
                const int captionWidthPadding = 70;

                int labelTopOffset = 2;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowHeadLeft + left, topOffset + labelTopOffset + top,
                                                   texture.width - captionWidthPadding,
                                                   100, containerLeft, containerTop);
                LabelHelper.GuiLabel(rect, label.ToUpper(), style);
            }

            /// <summary>
            /// Draws two striped bands at y 44 and y 499 that scroll 30 units per second in
            /// opposite directions. Each band tiles across 960 × HorizontalMultiplier /
            /// SizeMultiplier units plus one extra tile.
            /// </summary>
            public static void DrawZebra() {
                const int zeebraSpeed = 30;
                Texture texture =
                    CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuZebraLeft"];
                // Left band: x = -w + (t × 30) mod w. For example, width 64 at t = 10 s gives 300
                // mod 64 = 44, so x = -20, and the band moves right over time.
                int x = -1*texture.width + (int)(Time.time*zeebraSpeed)%texture.width;
                Rect rect;
                for (int i = 0;
                     i < 960f*DeviceMultipliers.HorizontalMultiplier/DeviceMultipliers.SizeMultiplier/texture.width + 1;
                     i++) {
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, i*texture.width + x, 44, texture.width,
                                                       texture.height, 0, -1);
                    GUI.DrawTexture(rect, texture);
                }

                texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuZebraRight"];
                // Right band: the negation applies before %, and C#'s % keeps the dividend's sign,
                // so -300 % 64 = -44 and this band moves left.
                x = -1*(int)(Time.time*zeebraSpeed)%texture.width;
                for (int i = 0;
                     i < 960f*DeviceMultipliers.HorizontalMultiplier/DeviceMultipliers.SizeMultiplier/texture.width + 1;
                     i++) {
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, i*texture.width + x, 499, texture.width,
                                                       texture.height, 0, -1);
                    GUI.DrawTexture(rect, texture);
                }
            }

            /// <summary>
            /// Empty at the maximum rank; otherwise the localized next-rank label followed by a
            /// colon.
            /// </summary>
            public static string GetExperienceStringLeftPart() {
                return Profile.Pilot.Rank == RankHelper.MaxRank
                           ? string.Empty
                           : LocalizationManager.ToLocalizedString(LocalizationKey.ExperienceNextRank) + ":";
            }

            /// <summary>
            /// At the maximum rank, the senior-rank message; otherwise current experience over the
            /// minimum experience of the next rank.
            /// </summary>
            public static string GetExperienceStringRightPart() {
                return Profile.Pilot.Rank == RankHelper.MaxRank
                           ? LocalizationManager.ToLocalizedString(LocalizationKey.YouHaveTheSeniorRank)
                           : MoneyHelper.GetFormattedMoneyString(Profile.Pilot.Experience) + " / " +
                             MoneyHelper.GetFormattedMoneyString(RankHelper.GetMinExperienceForRank(
                                 RankHelper.GetNextRank(Profile.Pilot.Rank)));
            }

            /// <summary>
            /// Returns the x of icon slot i in a row of n slots, each 162 units wide. Outside the
            /// slider the row is centred in 960 after paddingLeft, plus 6: n 5 and i 0 give (960 -
            /// 810) / 2 + 6 = 81. Inside the slider, five or more icons start at 0, since the
            /// scroll view moves them. Fewer than five are centred as if there were n + 1 slots,
            /// without the 6: n 3 and i 0 give (960 - 648) / 2 = 156.
            /// </summary>
            public static int GetLeftForIcon(int iconZeroBasedIndex, int numberOfIcons, int paddingLeft = 0, bool onSlider = false) {
                const int cornerSize = 162;
                if (onSlider) {
                    if (numberOfIcons < 5) {
                        return (960 - paddingLeft - cornerSize*(numberOfIcons + 1))/2 + iconZeroBasedIndex*cornerSize;
                    }
                    return iconZeroBasedIndex*cornerSize;
                }

                return (960 - paddingLeft - cornerSize*numberOfIcons)/2 + iconZeroBasedIndex*cornerSize + 6;
            }

            /// <summary>
            /// Scrolls the shared description slider back to the top.
            /// </summary>
            public static void ResetDescriptionScroll() {
                descriptionSlider.ScrollPositionY = 0;                
            }

            /// <summary>
            /// Shows an alert saying the player lacks gold or silver and what the item costs. The
            /// array must hold a boxed bool and a boxed int, in that order. A purchase button
            /// leading to GoToPurchasePage is offered for gold always, and for silver when
            /// MoneyHelper.CanMakePurchase is true. The same array is passed to the alert as its
            /// parameters.
            /// </summary>
            public static void ShowNotEnoughMoneyMessage(object[] isGoldAndPrice) {
                var isGold = (bool)isGoldAndPrice[0];
                int price = (int)isGoldAndPrice[1];
                var message = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.NotEnough),
                                            isGold
                                                ? LocalizationManager.ToLocalizedString(LocalizationKey.Gold)
                                                : LocalizationManager.ToLocalizedString(LocalizationKey.Silver));
                var message2 = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.ItCosts), price,
                                             isGold
                                                 ? LocalizationManager.ToLocalizedString(LocalizationKey.Gold)
                                                 : LocalizationManager.ToLocalizedString(LocalizationKey.Silver));
                Delegates.DelegateWithManyParameters purchase = null;
                if (MoneyHelper.CanMakePurchase || isGold) {
                    purchase = GoToPurchasePage;
                }
                AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Notification), message + ". " + message2,
                                     false, purchase, isGoldAndPrice);
            }

            /// <summary>
            /// Jumps the description to its end unless the user is touching it or it is still
            /// moving.
            /// </summary>
            public static void SlideDescriptionSliderToTheBottom() {
                if(!descriptionSlider.IsTouched && !descriptionSlider.IsMoving) {
                    descriptionSlider.ScrollPositionY = descriptionSlider.MaxScrollPositionY;
                }
            }

            /// <summary>
            /// Forwards the update call to the shared description slider.
            /// </summary>
            public static void UpdateDescriptionSlider() {
                descriptionSlider.Update();
            }

            /// <summary>
            /// Expanding, fading glow around the icon under the mouse. It runs on non-mobile
            /// builds, in the main menu or in game, when no alert is open. The phase grows by 0.75
            /// per second, so one cycle lasts about 1.33 s. The glow grows by phase × 20 ×
            /// SizeMultiplier pixels on each side while opacity falls from 0.5 to 0. Opacity is
            /// left changed here; DrawIconPart sets it again afterwards.
            /// </summary>
            private static void DrawIconHighlight(Rect rect) {
                if (!Version.IsMobileOs &&
                    (DialogsHelper.CurrentDialog == GameDialog.MainMenu ||
                     DialogsHelper.CurrentDialog == GameDialog.Game)) {
                    if (!AlertHelper.IsActive && RectHelper.IsMouseInRect(Input.mousePosition, rect)) {
                        // The phase wraps by subtracting 1 rather than resetting to 0, which keeps
                        // the leftover fraction.
                        highlightAnimation += Time.deltaTime*0.75f;
                        if (highlightAnimation > 1) {
                            highlightAnimation -= 1;
                        }

                        float delta = highlightAnimation*20*DeviceMultipliers.SizeMultiplier;

                        float opacity = (1 - highlightAnimation)*0.5f;
                        ColorHelper.SetOpacity(opacity);

                        var rect2 = new Rect(rect.x - delta, rect.y - delta, rect.width + delta*2,
                                             rect.height + delta*2);
                        Texture highlight =
                            GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconHighlight"];
                        GUI.DrawTexture(rect2, highlight);
                    }
                }
            }

            /// <summary>
            /// Joystick section of the options list, drawn inside its slider. A caption sits 115
            /// units below the previous row, followed by bindings for axes 0 to 6 in rows 95 apart:
            /// pairs at x 20 and x 373, and the last one long at x 115. A 0..1 sensitivity slider
            /// sits between the second and third rows. Each binding calls SelectControlAxis with
            /// its index and is shown active when it is the selected axis and IsAnyAxisSelected is
            /// true. i counts the axes in order, so inserting a control shifts later indices.
            /// </summary>
            private static void DrawJoystickControl(int top) {
                const int deltaY = 95;

                top += 115;
                string label = LocalizationManager.ToLocalizedString(LocalizationKey.Control);
                DrawWindowCaption(label.ToUpper(), false, true, top, true, true);

                top += 55;
                int i = 0;
                DrawAxisInput(20, top, JoystickAxis.GetNameForAxis((JoystickAxis.ControlAxises)i),
                              JoystickAxis.GetStringForAxis(i), false, JoystickAxis.SelectControlAxis, new object[] { i },
                              JoystickAxis.SelectedAxisIndex == i && JoystickAxis.IsAnyAxisSelected);
                i++;
                DrawAxisInput(373, top, JoystickAxis.GetNameForAxis((JoystickAxis.ControlAxises)i),
                              JoystickAxis.GetStringForAxis(i), false, JoystickAxis.SelectControlAxis, new object[]{i},
                              JoystickAxis.SelectedAxisIndex == i && JoystickAxis.IsAnyAxisSelected);
                i++;

                top += deltaY;
                DrawAxisInput(20, top, JoystickAxis.GetNameForAxis((JoystickAxis.ControlAxises)i),
                              JoystickAxis.GetStringForAxis(i), false, JoystickAxis.SelectControlAxis, new object[]{i}, JoystickAxis.SelectedAxisIndex == i && JoystickAxis.IsAnyAxisSelected);
                i++;
                DrawAxisInput(373, top, JoystickAxis.GetNameForAxis((JoystickAxis.ControlAxises)i),
                              JoystickAxis.GetStringForAxis(i), false, JoystickAxis.SelectControlAxis, new object[]{i},
                              JoystickAxis.SelectedAxisIndex == i && JoystickAxis.IsAnyAxisSelected);
                i++;

                top += deltaY;
                var value = JoystickAxis.Sensitivity;
                DrawSlider(115, top, "Sensitivity", JoystickAxis.Sensitivity.ToString("0.###"), ref value, 0, 1, true, false);
                JoystickAxis.Sensitivity = value;

                top += deltaY;
                DrawAxisInput(20, top, JoystickAxis.GetNameForAxis((JoystickAxis.ControlAxises)i),
                              JoystickAxis.GetStringForAxis(i), false, JoystickAxis.SelectControlAxis, new object[] {i},
                              JoystickAxis.SelectedAxisIndex == i && JoystickAxis.IsAnyAxisSelected);
                i++;
                DrawAxisInput(373, top, JoystickAxis.GetNameForAxis((JoystickAxis.ControlAxises)i),
                              JoystickAxis.GetStringForAxis(i), false, JoystickAxis.SelectControlAxis,
                              new object[] {i}, JoystickAxis.SelectedAxisIndex == i && JoystickAxis.IsAnyAxisSelected);
                i++;

                top += deltaY;
                DrawAxisInput(115, top, JoystickAxis.GetNameForAxis((JoystickAxis.ControlAxises)i),
                              JoystickAxis.GetStringForAxis(i), true, JoystickAxis.SelectControlAxis, new object[] {i}, JoystickAxis.SelectedAxisIndex == i && JoystickAxis.IsAnyAxisSelected);
            }

            /// <summary>
            /// Icon label centred on center in a CornersLabelWidth box. Inside the slider its top
            /// moves up by the same amount the icons do. Selected labels, and labels that don't
            /// fade, are light grey (orange for gold); others are dark grey.
            /// </summary>
            private static void DrawLabelForIcon(string label, int center, bool isSelected, bool semiTransparentIfNotSelected,
                                                 bool onSlider = false, bool isGold = false) {
                FontHelper.SetFontSize(FontSize.Pt30);
                int top = Consts.CornersLabelTop - (onSlider ? 514 - Consts.CornersTopTouchSliderOffset : 0);
                int left = center - (Consts.CornersLabelWidth/2);

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, Consts.CornersLabelWidth, 100);
                GUIStyle style = StyleHelper.LabelStyle;
                style.alignment = TextAnchor.UpperCenter;
                style.normal.textColor = isSelected || !semiTransparentIfNotSelected ? (isGold ? ColorHelper.OrangeColor : ColorHelper.LightGreyColor) : ColorHelper.DarkGreyColor;
                LabelHelper.GuiLabel(rect, label, style);
            }

            /// <summary>
            /// Draws the top-left button texture, pushed when touched, with its label centred in a
            /// 127-wide box 34 units in; returns the texture rect.
            /// </summary>
            private static Rect DrawMainTopButtonPrivate(bool touched, string label, bool isEnabled = true) {
                Rect rect;

                Texture texture = touched
                                        ? CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuLeftButtonPushed"]
                                        : CommonGameObject.Instance.MenuAndGameTextures[
                                            "GUI/Textures/Menu3/MenuLeftButton"];
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 8, Consts.TopButtonsTop, texture.width, texture.height);
                Rect rectBack = rect;
                GUI.DrawTexture(rect, texture);

                FontHelper.SetFontSize(FontSize.Pt30);
                const int left = 34;
                const int width = 127;

                GUIStyle style = StyleHelper.LabelStyle;
                style.alignment = TextAnchor.UpperCenter;
                style.normal.textColor = isEnabled ? ColorHelper.AlmostWhiteColor : ColorHelper.DarkGreyColor;
                int top = (int)(Consts.TopButtonsTop + Consts.TopButtonsLabelTopOffset * DeviceMultipliers.SizeMultiplier);
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, 100, 8, Consts.TopButtonsTop);
                LabelHelper.GuiLabel(rect, label, style);

                return rectBack;
            }

            /// <summary>
            /// Defaults button of the in-game options window; a click resets profile settings
            /// through OnDefaultClick.
            /// </summary>
            private static void DrawOptionsBoxDefaultButton() {
                string label = LocalizationManager.ToLocalizedString(LocalizationKey.Defaults);
                DrawRightButtonOnMainWindowSmall(OnDefaultClick, null, label, inGame:true);
            }

            /// <summary>
            /// Click area around a status-bar group: the group's span widened by 20 units on each
            /// side, texture-tall at y 0 and anchored to the right edge at 960. No texture is
            /// drawn; only the button is created.
            /// </summary>
            private static void DrawPlayerStatusBarInfoButton(int left, int right, Delegates.DelegateWithManyParameters onClick = null) {
                const int delta = 20;
                int width = right - left + delta*2;

                Texture texture = GuiMenuManager.Instance.MainMenuTextures[
                    "GUI/Textures/Menu3/MenuTextBoxSmall"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - delta, 0, width,
                                                        texture.height, 960, -1);
                ColorHelper.SetOpacity(0.6f);
                ColorHelper.SetOpacity(1);
                ButtonHelper.Button(rect, onClick, null);
            }

            /// <summary>
            /// Draws the icon and then the text, ending at right, and returns the width used: icon
            /// + 5 + text. The icon is vertically centred on y 20.
            /// </summary>
            private static int DrawPlayerStatusBarInfoParameter(int right, Texture icon, string label, Color color) {
                FontHelper.SetFontSize(FontSize.Pt30);
                const int leftDelta = 5;

                GUIStyle style = GuiMenuManager.Instance.LabelStyle;
                int sum = icon.width + leftDelta + StyleHelper.GetStringWidth(label, style);
                int left = right - sum;

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, 20 - icon.height/2, icon.width,
                                                        icon.height, 960, -1);

                GUI.DrawTexture(rect, icon);

                style.normal.textColor = color;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + icon.width + leftDelta, Consts.NameAndMoneyTopPadding,
                                                   500, 100, 960, -1);
                LabelHelper.GuiLabel(rect, label, style);

                return sum;
            }

            /// <summary>
            /// Profile item background; it also becomes a button when onPilotSelect is given.
            /// </summary>
            private static void DrawProfileItemTexture(Delegates.DelegateWithManyParameters onPilotSelect, object[] parameters,
                                                       int containerLeft, int containerTop, int leftOffset, int topOffset,
                                                       float opacity = 1) {
                ColorHelper.SetOpacity(opacity);
                Texture texture =
                    CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuProfileItem"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftOffset, topOffset, texture.width,
                                                        texture.height, containerLeft, containerTop);
                GUI.DrawTexture(rect, texture);

                if (onPilotSelect != null) {
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftOffset, topOffset, texture.width, texture.height,
                                                       containerLeft, containerTop);
                    ButtonHelper.Button(rect, onPilotSelect, parameters);
                }

                ColorHelper.SetOpacity(1);
            }

            /// <summary>
            /// Label, then value, on the second line. Without a value the label gets 700 units.
            /// With a value, the label width is estimated at 20 units per character (8 characters
            /// give 160) and the value starts 10 units after it.
            /// </summary>
            private static void DrawProfileParameter(string label, string value, int containerLeft, int containerTop,
                                                     int leftOffset, int topOffset, float opacity = 1, bool isBlue = false) {
                ColorHelper.SetOpacity(opacity);
                GUIStyle style = GuiMenuManager.Instance.LabelStyle;

                style.normal.textColor = isBlue ? ColorHelper.LightBlueColor : ColorHelper.OrangeColor;

                int left = leftOffset;
                int top = topOffset + Consts.ProfileItemSecondLineTopOffset;
                int width = value == null ? 700 : label.Length*20;

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, 100, containerLeft,
                                                        containerTop);
                LabelHelper.GuiLabel(rect, label, style);

                style.normal.textColor = ColorHelper.AlmostWhiteColor;

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, containerLeft + left + width + 10, containerTop + top, 500, 100,
                                                   containerLeft, containerTop);
                LabelHelper.GuiLabel(rect, value, style);

                ColorHelper.SetOpacity(1);
            }

            /// <summary>
            /// One reward tab: a background tabHeight tall, the reward image centred on x 50, the
            /// orange name near the top, and the description vertically centred in a box 20 units
            /// taller than the tab.
            /// </summary>
            private static void DrawReward(RewardBase rewardBase, int top, int tabHeight) {
                Texture textureBody = CommonGameObject.Instance.MenuAndGameTextures[
                    "GUI/Textures/Menu3/MenuRewardTab"];
                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, top, textureBody.width, tabHeight, 0, 0);
                GUI.DrawTexture(rect, textureBody);
                Texture texture = rewardBase.Texture;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 50 - texture.width / 2,
                                                   top + (tabHeight - texture.height) / 2 + 5, texture.width, texture.height, 0, 0);
                GUI.DrawTexture(rect, texture);

                int leftIndent = 100;
                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftIndent, top + 5, 500, 100, 0, 0);
                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.OrangeColor;
                LabelHelper.GuiLabel(rect, rewardBase.Name, style);

                rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftIndent, top, 550, tabHeight + 20, 0, 0);
                style.normal.textColor = ColorHelper.AlmostWhiteColor;
                style.alignment = TextAnchor.MiddleLeft;
                LabelHelper.GuiLabel(rect, rewardBase.Description, style);
            }

            /// <summary>
            /// Scrollbar 665 units right of the rewards list, 15 units shorter than the visible
            /// part of the list.
            /// </summary>
            private static void DrawRewardsScrollBar(GuiMenuSlider slider, int left, int top, int leftNotScaleFrom,
                                                     int topNotScaleFrom, int visibleNumberOfRewards,
                                                     int itemHeight) {
                slider.DrawVerticalScrollBar(left + 665, top,
                                             itemHeight*visibleNumberOfRewards - 15, leftNotScaleFrom, topNotScaleFrom);
            }

            /// <summary>
            /// Scroll indicator beside the options list, drawn only when the list can scroll. The
            /// thumb travels 330 - 107 = 223 units: position 50 of 100 gives 223 × 50 / 100 = 111.
            /// Integer arithmetic multiplies first so the fraction isn't lost.
            /// </summary>
            private static void DrawScrollHint(GuiMenuSlider slider) {
                if (slider.MaxScrollPositionY != 0) {
                    const int progressToTheLeft = 697;
                    const int hintHeight = 330;
                    //render progress bar
                    Texture texture = CommonGameObject.Instance.MenuAndGameTextures[
                        "GUI/Textures/Menu3/MenuUpgradeLineBack"];
                    Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft + progressToTheLeft, 119, 5,
                                                            hintHeight, Consts.MainWindowSmallLeftNotScaleFrom,
                                                            Consts.MainWindowSmallTopNotScaleFrom);
                    GUI.DrawTexture(rect, texture);

                    //render hint
                    int value = (hintHeight - 107)*slider.ScrollPositionY/slider.MaxScrollPositionY;
                    texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuScrollHint"];
                    rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Consts.MainWindowSmallLeft + progressToTheLeft, 119 + value, texture.width,
                                                       texture.height, Consts.MainWindowSmallLeftNotScaleFrom,
                                                       Consts.MainWindowSmallTopNotScaleFrom);
                    GUI.DrawTexture(rect, texture);
                }
            }

            /// <summary>
            /// Opens the profile only from the main menu, with 0.2 passed as a float as
            /// OnNextDialogClick requires.
            /// </summary>
            private static void GoToProfilePage(object[] objects) {
                if (DialogsHelper.CurrentDialog == GameDialog.MainMenu) {
                    GuiMenuCommon.Click.OnNextDialogClick(new object[]
                                                              {GameDialog.Profile, 0.2f});
                }
            }

            /// <summary>
            /// Opens the purchase dialog, or when it is already open, triggers its gold option
            /// directly.
            /// </summary>
            private static void GoToPurchasePage(object[] objects) {
                if (DialogsHelper.CurrentDialog != GameDialog.Purchase) {
                    GuiMenuCommon.Click.OnNextDialogClick(new object[]
                                                              {GameDialog.Purchase, 0.2f});
                } else {
                    GuiMenuPurchase.OnGoldClick(null);
                }
            }

            /// <summary>
            /// Unpacks the array built in DrawArrows: handler, its parameters, useSlide and
            /// direction. The handler runs first; then the icon strip moves one slot when useSlide
            /// is true.
            /// </summary>
            private static void OnArrowClick(object[] parameters) {
                var action = (Delegates.DelegateWithManyParameters)parameters[0];
                var parameters2 = (object[])parameters[1];
                bool useSlide = (bool)parameters[2];
                bool moveToRight = (bool)parameters[3];
                if (action != null) {
                    action(parameters2);
                }

                if (useSlide) {
                    GuiMenuCommon.SliderForIcons.MoveToNeighbourIcon(moveToRight);
                }
            }

            /// <summary>
            /// Resets the profile's settings to their defaults through ProfileData.
            /// </summary>
            private static void OnDefaultClick(object[] objects) {
                Profile.ProfileData.SetDafaults();
            }
        }

        public static class Hangar {
            /// <summary>
            /// Purchase confirmation flag. The first OnBuyClick sets it, and DrawHelicopterIcons
            /// then adds the confirmation alert on each draw. Confirming calls OnBuyClick again,
            /// which buys and clears the flag; refusing clears it. While the flag is set, icons
            /// aren't clickable and the buy button is hidden.
            /// </summary>
            public static bool IsBuyingHelicopter;
            /// <summary>
            /// Model the hangar is showing, refreshed by OnGUI; the confirmation alert reads its
            /// name and cost.
            /// </summary>
            static HelicopterModelType currentHelicopterModelType;
            private static int currentHelicopterModelTypeIconIndex;

            /// <summary>
            /// Draws the scrolling strip of helicopters the pilot doesn't own. index counts only
            /// unowned models, so slot positions follow the slider count (models minus the pilot's
            /// helicopter count). Icons outside the visible range are skipped but still advance
            /// index. A model the pilot's rank can't have gets its icon raised and the minimum rank
            /// written over it. The selected model gets a buy button when CanBuyHelicopter allows
            /// it.
            /// </summary>
            public static void DrawHelicopterIcons(Delegates.DelegateWithManyParameters onSelectHelicopter, HelicopterModelType[] helicopterModelTypes, HelicopterModelType currentHelicopterModelType, bool drawPrice = false) {
                SliderForIcons.BeginHorizontalSliderForIcons(helicopterModelTypes.Length - Profile.Pilot.HelicoptersCount);

                int index = 0;
                for (int i = 0; i < helicopterModelTypes.Length; i++) {
                    HelicopterModelType helicopterModelType = helicopterModelTypes[i];
                    HelicopterModelTypeDataBase helicopterModelTypeData =
                        HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
                    bool isGold = helicopterModelTypeData.IsGold;
                    if (!ProfileHelicopterHelper.HasHelicopter(helicopterModelType)) {
                        if (IsIconVisible(index)) {
                            // An icon is clickable only when it isn't selected, the strip isn't
                            // moving and no purchase is pending.
                            Draw.DrawIcon(GetTextureForHelicopter(helicopterModelType), helicopterModelTypeData.ShortName, onSelectHelicopter, new object[]{helicopterModelType}, index, helicopterModelTypes.Length - Profile.Pilot.HelicoptersCount, currentHelicopterModelType == helicopterModelType, false, currentHelicopterModelType != helicopterModelType && !SliderForIcons.IsMoving && !IsBuyingHelicopter, 1, false, 0, true, false, 0, false, drawPrice && !RankHelper.CanThatRankHaveHelicopter(Profile.Pilot.Rank, helicopterModelType) ? -14 : 0, isGold);
                            if (drawPrice && !RankHelper.CanThatRankHaveHelicopter(Profile.Pilot.Rank, helicopterModelType)) {
                                Draw.DrawStringOnIcon(RankHelper.GetRankString(RankHelper.GetMinRankForHelicopter(helicopterModelType)), string.Empty, onSelectHelicopter, new object[] {helicopterModelType}, index, helicopterModelTypes.Length - Profile.Pilot.HelicoptersCount, false, true, true, 1, false, 0, true, isGold);
                            }
                            if (helicopterModelType == currentHelicopterModelType && drawPrice && !ProfileHelicopterHelper.HasHelicopter(helicopterModelType) && !IsBuyingHelicopter) {
                                var buy = LocalizationManager.ToLocalizedString(LocalizationKey.Buy);
                                var cost = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(currentHelicopterModelType).Cost;
                                var hasEnough = MoneyHelper.IsEnoughMoneyToBuyHelicopter(currentHelicopterModelType);
                                var hasHelicopter = ProfileHelicopterHelper.CanBuyHelicopter(helicopterModelType, false);
                                if (hasHelicopter) {
                                    Draw.DrawDropUpBuySellHelicopter(OnBuyClick, currentHelicopterModelType, buy, cost, isGold, index, helicopterModelTypes.Length - Profile.Pilot.HelicoptersCount, hasEnough);
                                }
                            }
                        }
                        index++;
                    }
                }

                SliderForIcons.EndHorizontalSlider();

                bool isOnTheLeftEdge = SliderForIcons.IsOnTheLeftEdge;
                bool isOnTheRightEdge = SliderForIcons.IsOnTheRightEdge;
                // Arrows fade at the strip's edges. Null handlers mean a click only slides the
                // strip one slot.
                Draw.DrawArrows(null, null, null, null, true, ref isOnTheLeftEdge, ref isOnTheRightEdge);

                if (IsBuyingHelicopter) {
                    bool isGold =
                                    HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(
                                        currentHelicopterModelType).IsGold;
                    // The alert's confirm action calls OnBuyClick with the current model and its
                    // cancel action calls OnRefuseBuyingClick.
                    AlertHelper.AddAlert(
                        LocalizationManager.ToLocalizedString(LocalizationKey.AreYouSure),
                        LocalizationManager.ToLocalizedString(LocalizationKey.Buy) + " " + currentHelicopterModelType + " " +
                        LocalizationManager.ToLocalizedString(LocalizationKey.ForInSell) + " " +
                        MoneyHelper.GetFormattedMoneyString(
                            HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(
                                currentHelicopterModelType).Cost, !isGold) + "?",
                                         true,
                        OnBuyClick, new object[] { currentHelicopterModelType }, OnRefuseBuyingClick, null, true, 10);
                }
            }

            /// <summary>
            /// Per-draw hangar entry: stores the shown model and draws the strip with prices.
            /// </summary>
            public static void OnGUI(HelicopterModelType[] heliModelTypes, HelicopterModelType heliModelType,
                                     int heliModelsCount,
                                     Delegates.DelegateWithManyParameters selectHelicopterModelDelegate,
                                     Delegates.DelegateWithManyParameters selectPrevHelicopterModelDelegate,
                                     Delegates.DelegateWithManyParameters selectNextHelicopterModelDelegate, int speed,
                                     int strength, int bulletDamage, int rocketDamage, int autoAimingRocketDamage) {
                currentHelicopterModelType = heliModelType;
                DrawHelicopterIcons(selectHelicopterModelDelegate, heliModelTypes, currentHelicopterModelType, true);
            }

            /// <summary>
            /// Buys the model in parameters[0], then navigates with no delay: to Profile when
            /// Profile.Pilot.NoHelicopters was false before the purchase, to MainMenu otherwise.
            /// </summary>
            private static void BuyHelicopter(object[] parameters) {
                var profileIsNotYetCreated = !Profile.Pilot.NoHelicopters;
                var helicopter = (HelicopterModelType)(int)parameters[0];
                ProfileHelicopterHelper.BuyHelicopter(helicopter);

                GuiMenuCommon.Click.OnNextDialogClick(profileIsNotYetCreated
                                                          ? GameDialog.Profile
                                                          : GameDialog.MainMenu, 0);
            }

            /// <summary>
            /// Maps each model to its menu image; models not listed fall back to the Md500 image.
            /// </summary>
            private static Texture GetTextureForHelicopter(HelicopterModelType helicopterModelType) {
                Texture texture;
                switch (helicopterModelType) {
                    case HelicopterModelType.Mi24:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterMi24"];
                        break;
                    case HelicopterModelType.Mi28:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterMi28"];
                        break;
                    case HelicopterModelType.Ka52:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterKa52"];
                        break;
                    case HelicopterModelType.Ka58:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterKa58"];
                        break;
                    case HelicopterModelType.Uh1:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterUh1"];
                        break;
                    case HelicopterModelType.Uh60:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterUh60"];
                        break;
                    case HelicopterModelType.Ah64:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterAh64"];
                        break;
                    case HelicopterModelType.Rah66:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterRah66"];
                        break;
                    case HelicopterModelType.As332:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterAs332"];
                        break;
                    case HelicopterModelType.Pah2:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterPah2"];
                        break;
                    case HelicopterModelType.Ah1W:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterAh1W"];
                        break;
                    case HelicopterModelType.Mi8:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterMi8"];
                        break;
                    case HelicopterModelType.Md500:
                            texture = GuiMenuManager.Instance.MainMenuTextures[
                                "GUI/Textures/Menu3/MenuHelicopterMd500"];
                        break;
                    case HelicopterModelType.Ka50:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterKa50"];
                        break;
                    case HelicopterModelType.X2:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterX2"];
                        break;
                    case HelicopterModelType.At99:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterAt99"];
                        break;
                    default:
                        texture = GuiMenuManager.Instance.MainMenuTextures[
                            "GUI/Textures/Menu3/MenuHelicopterMd500"];
                        break;
                }
                return texture;
            }

            /// <summary>
            /// A slot counts as visible while the scroll position lies strictly between (index - 5)
            /// and (index + 1) slot widths, scaled by SizeMultiplier. For example, with multiplier
            /// 1 and scroll 400, indices 2 to 7 are visible: index 8 needs a scroll above 486 and
            /// index 1 a scroll below 324.
            /// </summary>
            private static bool IsIconVisible(int index) {
                bool isVisible = false;
            
                if ((index - 5) * 162 * DeviceMultipliers.SizeMultiplier < GuiMenuCommon.SliderForIcons.ScrollPositionX &&
                    (index + 1) * 162 * DeviceMultipliers.SizeMultiplier > GuiMenuCommon.SliderForIcons.ScrollPositionX) {
                    isVisible = true;
                }
                return isVisible;
            }

            /// <summary>
            /// Two-step purchase: the first call only arms the confirmation; the second, from the
            /// alert, buys the helicopter and disarms it.
            /// </summary>
            private static void OnBuyClick(object[] parameters) {
                if (IsBuyingHelicopter) {
                    BuyHelicopter(parameters);
                    IsBuyingHelicopter = false;
                } else {
                    IsBuyingHelicopter = true;
                }
            }

            private static void OnRefuseBuyingClick(object[] parameters) {
                IsBuyingHelicopter = false;
            }
        }

        public static class Helicopter {
            /// <summary>
            /// The spawned preview object and its model. The rotor transforms are looked up when it
            /// spawns, and rotorRotation accumulates the spin angle.
            /// </summary>
            private static GameObject helicopter;
            private static HelicopterModelType helicopterModelType;
            private static Transform mainRotor;
            private static Transform mainRotor2;
            private static float rotorRotation;
            private static Transform tailRotor;

            /// <summary>
            /// Replaces the body material's main texture with the skin texture loaded from
            /// Resources. The path uses the pilot's current model, not the stored preview model.
            /// </summary>
            public static void ChangeTexture(Skin skin) {
                Transform tr = helicopter.transform.FindChild("bodyObject");
                Transform body = tr.FindChild("body");
                var mesh = body.GetComponent<MeshRenderer>();
                mesh.material.mainTexture =
                    (Texture)Resources.Load(SkinHelper.GetSkinTexturePath(skin, Profile.Pilot.HelicopterModelType));
            }

            /// <summary>
            /// Destroys the preview object if one exists.
            /// </summary>
            public static void DestroyHelicopter() {
                if (helicopter != null) {
                    UnityEngine.Object.Destroy(helicopter);
                }
            }

            /// <summary>
            /// Spawns the preview for a model, destroying any previous one;
            /// (HelicopterModelType)(-1) means no model and throws. Each listed model has its own
            /// vertical shift and forward tilt, and unlisted models move down 0.8. After
            /// instantiation the rotor transforms are cached and a looping engine sound starts.
            /// </summary>
            public static void InitializeHelicopter(HelicopterModelType helicopterModelTypeParameter) {
                if (helicopterModelTypeParameter != (HelicopterModelType)(-1)) {
                    helicopterModelType = helicopterModelTypeParameter;
                    if (helicopter != null) {
                        DestroyHelicopter();
                    }
                    var shift = Vector3.zero;
                    Quaternion rotationShift = Quaternion.identity;
                    switch (helicopterModelTypeParameter) {
                        case HelicopterModelType.Uh1:
                            shift = new Vector3(0, -0.6f, 0);
                            break;
                        case HelicopterModelType.Uh60:
                            shift = new Vector3(0, -0.6f, 0);
                            break;
                        case HelicopterModelType.Mi24:
                            shift = new Vector3(0, 1.29f, 0);
                            break;
                        case HelicopterModelType.Mi28:
                            shift = new Vector3(0, 1.1f, 0);
                            rotationShift = Quaternion.Euler(-5, 0, 0);
                            break;
                        case HelicopterModelType.Ka52:
                            rotationShift = Quaternion.Euler(-0.5f, 0, 0);
                            break;
                        case HelicopterModelType.Ka50:
                            shift = new Vector3(0, -0.2f, 0);
                            break;
                        case HelicopterModelType.At99:
                            shift = new Vector3(0, -0.4f, 0);
                            break;
                        case HelicopterModelType.X2:
                            shift = new Vector3(0, 0f, 0);
                            break;
                        case HelicopterModelType.Ka58:
                            shift = new Vector3(0, 0.25f, 0);
                            rotationShift = Quaternion.Euler(-2.5f, 0, 0);
                            break;
                        case HelicopterModelType.Rah66:
                            rotationShift = Quaternion.Euler(-4, 0, 0);
                            break;
                        case HelicopterModelType.As332:
                            shift = new Vector3(0, 1.1f, 0);
                            break;
                        case HelicopterModelType.Ah64:
                            shift = new Vector3(0, 1f, 0);
                            rotationShift = Quaternion.Euler(-5, 0, 0);
                            break;
                        case HelicopterModelType.Pah2:
                            shift = new Vector3(0, -0.2f, 0);
                            rotationShift = Quaternion.Euler(-2, 0, 0);
                            break;
                        case HelicopterModelType.Ah1W:
                            shift = new Vector3(0, 0.1f, 0);
                            break;
                        case HelicopterModelType.Mi8:
                            shift = new Vector3(0, 4.1f, 0);
                            rotationShift = Quaternion.Euler(-1, 0, 0);
                            break;
                        default:
                            shift = new Vector3(0, -0.8f, 0);
                            break;
                    }
                    // Instantiate returns a UnityEngine.Object, hence the cast to GameObject.
                    helicopter =
                        (GameObject)
                        UnityEngine.Object.Instantiate(
                            HelicopterUtils.LoadHelicopterForHangar(helicopterModelType), shift,
                            rotationShift);
                    LoadRotors(helicopter);
                    LoadRotorAudio(helicopter);
                } else {
                    throw new Exception("Helicopter Model was not set.");
                }
            }

            /// <summary>
            /// Spawns the pilot's current helicopter with its selected skin, or removes the preview
            /// when the pilot owns none. The skin is applied only when it isn't Default.
            /// </summary>
            public static void InitializeHelicopter() {
                if (Profile.Pilot.HelicoptersCount > 0) {
                    InitializeHelicopter(Profile.Pilot.HelicopterModelType);
                    if (Profile.Pilot.Helicopter.SelectedSkin != Skin.Default) {
                        ChangeTexture(Profile.Pilot.Helicopter.SelectedSkin);
                    }
                } else {
                    DestroyHelicopter();
                }
            }

            public static void Update() {
                UpdateRotors();
            }

            /// <summary>
            /// Adds an AudioSource to the preview with the model's engine clip, looping at volume
            /// 0.2 and pitch 0.9 with linear rolloff, and starts playback. The component is
            /// destroyed together with the object.
            /// </summary>
            private static void LoadRotorAudio(GameObject helicopter) {
                var audioSource = helicopter.AddComponent<AudioSource>();
                audioSource.clip = AudioManager.GetHelicopterEngineSound(helicopterModelType);
                audioSource.volume = 0.2f;
                audioSource.pitch = 0.9f;
                audioSource.loop = true;
                audioSource.rolloffMode = AudioRolloffMode.Linear;
                audioSource.Play();
            }

            /// <summary>
            /// Caches the rotor transforms found under bodyObject/body; UpdateRotors uses these
            /// cached references on each update.
            /// </summary>
            private static void LoadRotors(GameObject helicopter) {
                Transform tr = helicopter.transform.FindChild("bodyObject");
                Transform body = tr.FindChild("body");
                mainRotor = body.FindChild("rotor");
                mainRotor2 = body.FindChild("rotor2");
                tailRotor = body.FindChild("rotor_back");
            }

            /// <summary>
            /// Advances the spin by 500 per second of frame time. The second main rotor turns the
            /// opposite way, and the tail rotor uses the vertical rotation around the model's
            /// back-rotor axis. rotorRotation keeps growing and is never wrapped here.
            /// </summary>
            private static void UpdateRotors() {
                float alpha = 500f;

                rotorRotation += alpha * Time.deltaTime;

                HelicopterModelTypeDataBase helicopterModelTypeData =
                    HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
                HelicopterModel.RotateHorizontal(mainRotor, rotorRotation, helicopterModelTypeData.MainRotorAxis);
                HelicopterModel.RotateHorizontal(mainRotor2, -rotorRotation, helicopterModelTypeData.MainRotorAxis);
                HelicopterModel.RotateVertical(tailRotor, rotorRotation, helicopterModelTypeData.BackRotorAxis);
            }
        }

        public static class RotateHelicopterTouch {
            private static float maxScrollSpeed;
            /// <summary>
            /// Last touch position, used to compute the delta of each move.
            /// </summary>
            private static Vector2 scrollPositionTouchStart;
            /// <summary>
            /// Smoothed drag velocity, used for the inertia after release.
            /// </summary>
            private static Vector2 scrollSpeed;
            /// <summary>
            /// Finger positions from the previous pinch step.
            /// </summary>
            private static Touch touch1Cached;
            private static Touch touch2Cached;
            private static float inertiaDuration = 0.75f;
            /// <summary>
            /// Scale from touch pixels to camera rotation, used while dragging and during inertia.
            /// </summary>
            private static float multiplier = 0.2f;

            /// <summary>
            /// True when the touch lies in the screen area left after removing 150-unit strips on
            /// both sides of the 960x640 design screen.
            /// </summary>
            public static bool IsTouchInSuitableRegion(Touch touch) {
                const int ungglyLeft = 150;
                const int ungglyRight = 150;
                const int ungglyTop = 0;
                const int ungglyBottom = 0;

                Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, ungglyLeft, ungglyTop,
                                                        960 - ungglyLeft - ungglyRight,
                                                        640 - ungglyTop - ungglyBottom);
                return RectHelper.IsTouchInRect(touch, rect);
            }

            /// <summary>
            /// Desktop camera control. While the left mouse button is held, the Rotation axis turns
            /// the camera (×2) and the VerticalCamera axis moves it up or down (×-20). After
            /// release the camera keeps turning with the stored velocity, which is multiplied by 1
            /// - 3 × deltaTime each frame (about 0.95 at 60 fps) and stops below 0.01. The Vertical
            /// axis zooms whether or not the button is held.
            /// </summary>
            public static void UpdateMouseForRotation() {
                if (Input.GetMouseButton(0)) {
                    float offsetX = Input.GetAxis("Rotation");
                    float offsetY = Input.GetAxis("VerticalCamera");
                    GuiMenuCameraHelper.RotateCamera(offsetX*2);
                    GuiMenuCameraHelper.MoveCameraHigher(-offsetY*20);
                    // The velocity is the average of the previous estimate and this frame's axis
                    // movement per second.
                    scrollSpeed = (scrollSpeed + new Vector2(offsetX, offsetY)/Time.deltaTime)*0.5f;
                } else if (scrollSpeed != Vector2.zero) {
                    GuiMenuCameraHelper.RotateCamera(scrollSpeed.x*Time.deltaTime*2);
                    scrollSpeed *= 1 - 3*Time.deltaTime;
                    if (scrollSpeed.magnitude < 0.01) {
                        scrollSpeed = Vector2.zero;
                    }
                }

                var verticalThing = Input.GetAxis("Vertical");
                if (Mathf.Abs(verticalThing) > 0) {
                    GuiMenuCameraHelper.MoveCameraCloser(verticalThing * 0.5f);
                }
            }

            /// <summary>
            /// Touch camera control for mobile builds; desktop builds use UpdateMouseForRotation
            /// instead. Touches on the icon strip, or while the shop shows extra info, are ignored.
            /// </summary>
            public static void UpdateTouchForRotation() {
                if (!Version.IsMobileOs) {
                    UpdateMouseForRotation();
                    return;
                }
                int touchCount = Input.touchCount;
                if (touchCount > 0) {
                    Touch touch = Input.GetTouch(0);
                    if (!GuiMenuCommon.SliderForIcons.IsTouchInSlider(touch) && !GuiMenuShop.IsShowingAdditionalInfo) {
                        if (touchCount == 1) {
                            // One finger: the larger component of the delta since the last move
                            // decides the action. Horizontal rotates the camera, vertical raises
                            // it, and the velocity is averaged for inertia.
                            if (touch.phase == TouchPhase.Began) {
                                scrollPositionTouchStart = touch.position;
                                scrollSpeed = Vector2.zero;
                            }
                            if (touch.phase == TouchPhase.Moved) {
                                Vector2 delta = touch.position - scrollPositionTouchStart;
                                scrollPositionTouchStart = touch.position;
                                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y)) {
                                    GuiMenuCameraHelper.RotateCamera(delta.x*multiplier);
                                } else {
                                    GuiMenuCameraHelper.MoveCameraHigher(delta.y*0.05f);
                                }
                                scrollSpeed = (scrollSpeed + delta/Time.deltaTime)*0.5f;
                            }
                        }

                        // Two fingers: the change in finger distance since the last step zooms at
                        // 0.05 per pixel. The cached pair is reset when either finger begins.
                        if (touchCount == 2) {
                            Touch touch1 = Input.GetTouch(0);
                            Touch touch2 = Input.GetTouch(1);

                            if (touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began) {
                                touch1Cached = touch1;
                                touch2Cached = touch2;
                            }

                            if (touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved) {
                                float oldDif = Vector2.Distance(touch1.position, touch2.position) -
                                               Vector2.Distance(touch1Cached.position, touch2Cached.position);
                                GuiMenuCameraHelper.MoveCameraCloser(oldDif*0.05f);
                                touch1Cached = touch1;
                                touch2Cached = touch2;
                            }
                        }
                    }
                }

                // Inertia runs only with no fingers down and decays like the mouse version.
                if (touchCount == 0 && scrollSpeed != Vector2.zero) {
                    GuiMenuCameraHelper.RotateCamera(scrollSpeed.x*Time.deltaTime*multiplier);
                    scrollSpeed *= 1 - 3*Time.deltaTime;
                    if (scrollSpeed.magnitude < 0.01) {
                        scrollSpeed = Vector2.zero;
                    }
                }
            }
        }

        public static class SliderForIcons {
            /// <summary>
            /// Must be true for Update to handle touch dragging and inertia.
            /// </summary>
            public static bool IsNeedingToCheckTouch;
            private static Rect containerRect;
            /// <summary>
            /// True while a drag past the 20-pixel threshold is in progress; cleared when the touch
            /// ends or is cancelled.
            /// </summary>
            private static bool isMoving;
            /// <summary>
            /// Smoothed drag velocity that keeps the strip moving after release.
            /// </summary>
            private static float maxScrollSpeed;
            private static Vector2 scrollPosition;
            /// <summary>
            /// Touch x and scroll x recorded when the finger went down. The drag position is
            /// computed from these rather than accumulated.
            /// </summary>
            private static float scrollPositionSliderStart, scrollPositionTouchStart;
            private static float timeTouchPhaseEnded;
            /// <summary>
            /// Screen rect of the strip's viewport, also used for touch hit tests.
            /// </summary>
            private static Rect visibleRect;
            private static float inertiaDuration = 0.75f;

            public static bool IsMoving {
                get {
                    return isMoving;
                }
            }

            public static bool IsOnTheLeftEdge {
                get {
                    return scrollPosition.x == 0;
                }
            }

            /// <summary>
            /// The right edge counts as reached within one pixel of the maximum scroll.
            /// </summary>
            public static bool IsOnTheRightEdge {
                get {
                    return scrollPosition.x >= containerRect.width - visibleRect.width - 1;
                }
            }

            /// <summary>
            /// Scroll position as an int; on Android, reads divide it by 1.2. Setting clamps it to
            /// 0..(content width - viewport width).
            /// </summary>
            public static int ScrollPositionX {
                get {
                    if(Version.IsAndroid) {
                        return (int)(scrollPosition.x / 1.2f);
                    }
                    return (int)(scrollPosition.x);
                }
                set {
                    scrollPosition.x = value;
                    if (scrollPosition.x < 0) {
                        scrollPosition.x = 0;
                    }
                    if (scrollPosition.x > containerRect.width - visibleRect.width) {
                        scrollPosition.x = containerRect.width - visibleRect.width;
                    }
                }
            }

            /// <summary>
            /// Opens the icon strip's scroll view, which EndHorizontalSlider must close. The
            /// viewport is 810 units (five 162-unit slots) minus 8 × HorizontalMultiplier and
            /// starts at slot 0 of a five-slot row. The content is 162 units per icon minus the
            /// same 8, so 7 icons give 1134 - 8 × multiplier.
            /// </summary>
            public static Vector2 BeginHorizontalSliderForIcons(int numberOfIcons) {
                int top = 514 - Consts.CornersTopTouchSliderOffset;
                int left = GuiMenuCommon.Draw.GetLeftForIcon(0, 5);
                var a = BeginHorizontalSlider(left, top,
                                         162 * numberOfIcons - (int)(8 * DeviceMultipliers.HorizontalMultiplier),
                                         CommonGameObject.Instance.MenuAndGameTextures[
                                             "GUI/Textures/Menu3/MenuCorners"].height, 0, 0,
                                         810 - (int)(8 * DeviceMultipliers.HorizontalMultiplier), 500, left, top);

                return a;                         
            }

            public static void EndHorizontalSlider() {
                GUI.EndScrollView();
            }

            public static bool IsTouchInSlider(Touch touch) {
                return RectHelper.IsTouchInRect(touch, visibleRect);
            }

            /// <summary>
            /// Scrolls by delta design units scaled by HorizontalMultiplier and clamps to the
            /// scroll range.
            /// </summary>
            public static void MoveHorizontal(int delta) {
                scrollPosition.x += delta * DeviceMultipliers.HorizontalMultiplier;
                if (scrollPosition.x < 0) {
                    scrollPosition.x = 0;
                }
                if (scrollPosition.x > containerRect.width - visibleRect.width) {
                    scrollPosition.x = containerRect.width - visibleRect.width;
                }
            }

            /// <summary>
            /// Moves one slot (162 units) left or right.
            /// </summary>
            public static void MoveToNeighbourIcon(bool toRight) {
                int delta = (toRight ? 1 : -1)*162;
                MoveHorizontal(delta);
            }

            /// <summary>
            /// Touch scrolling. A finger in the viewport drags the strip once it has moved more
            /// than 20 pixels from where it went down. The position is start + (touch start -
            /// current), so moving the finger left scrolls right. With no fingers down, the stored
            /// velocity keeps the strip moving and decays. With fingers down, the position is
            /// clamped.
            /// </summary>
            public static void Update() {
                if (IsNeedingToCheckTouch) {
                    int touchCount = Input.touchCount;
                    if (touchCount == 1) {
                        Touch touch = Input.GetTouch(0);
                        if (RectHelper.IsTouchInRect(touch, visibleRect)) {
                            if (touch.phase == TouchPhase.Began) {
                                scrollPositionTouchStart = touch.position.x;
                                scrollPositionSliderStart = scrollPosition.x;
                            }
                            if (touch.phase == TouchPhase.Moved) {
                                // Until the finger has moved more than 20 pixels from its start
                                // the strip stays put, so taps on icons don't scroll it.
                                if (Math.Abs(scrollPositionTouchStart - touch.position.x) > 20) {
                                    Vector2 oldScrollPosition = scrollPosition;
                                    scrollPosition.x = scrollPositionSliderStart +
                                                       (scrollPositionTouchStart - touch.position.x);
                                    // The velocity estimate averages the previous one with this
                                    // move's distance per second; timeTouchPhaseEnded records the
                                    // time of the latest move.
                                    maxScrollSpeed = (maxScrollSpeed + (scrollPosition.x - oldScrollPosition.x)/Time.deltaTime)*0.5f;
                                    timeTouchPhaseEnded = Time.time;
                                    isMoving = true;
                                }
                            }
                            if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) {
                                isMoving = false;
                            }
                        }
                    }

                    if (touchCount == 0) {
                        if (maxScrollSpeed != 0) {
                            scrollPosition.x += maxScrollSpeed*Time.deltaTime;
                            maxScrollSpeed *= 1 - 3*Time.deltaTime;
                            if (Mathf.Abs(maxScrollSpeed) < 0.01) {
                                maxScrollSpeed = 0;
                            }
                        }
                    } else {
                        FixScrollPosition();
                    }
                }
            }

            /// <summary>
            /// Creates the viewport and content rects and begins Unity's scroll view.
            /// scrollPosition is replaced by the value BeginScrollView returns, so GUI scrolling
            /// and touch scrolling share it.
            /// </summary>
            private static Vector2 BeginHorizontalSlider(int left, int top, int width, int height, int leftOffset, int topOffset, int visibleWidth, int visibleHeight, int containerLeft, int containerTop) {
                visibleRect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, left, top, visibleWidth, visibleHeight,
                                                          containerLeft, containerTop);
                containerRect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, leftOffset, topOffset, width, height, 0,
                                                            0);
                scrollPosition = GUI.BeginScrollView(visibleRect, scrollPosition, containerRect);
                return scrollPosition;
            }

            /// <summary>
            /// Keeps the position within 0..(content width - viewport width).
            /// </summary>
            private static void FixScrollPosition() {
                if (scrollPosition.x < 0) {
                    scrollPosition.x = 0;
                }
                if (scrollPosition.x > containerRect.width - visibleRect.width) {
                    scrollPosition.x = containerRect.width - visibleRect.width;
                }
            }
        }
    }
}
