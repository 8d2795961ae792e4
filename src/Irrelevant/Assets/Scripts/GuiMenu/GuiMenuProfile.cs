/*
 * Draws and drives the profile screen as Unity immediate-mode GUI, redrawing it on every OnGui
 * pass from static state. The dialog field picks what the main box shows: a pilot's statistics,
 * the pilot's rewards, or the name form for a new pilot. Click handlers only change that field or
 * the shared Profile, and the next OnGui pass draws the result. Awake must run before the first
 * pass to set the mode and the helicopter, and whenever Profile has no pilots each pass forces the
 * creation form. The store and restore buttons share the storeRestorePressed flag, which stays set
 * until ResetStoreRestorePressed is called.
 */
namespace Irrelevant.Assets.Scripts.GuiMenu
{
    using System.Collections.Generic;
    using global::Assets.Scripts.Localization;
    using global::Assets.Scripts.World.Players.Rewards;
    using Irrelevant.Assets.Scripts.GuiMenu;

    using UnityEngine;

    /// <summary>
    /// Profile gui menu
    /// </summary>
    public static class GuiMenuProfile
    {
        /// <summary>
        /// Max name length
        /// </summary>
        private const int MaxNameLength = 10;

        /// <summary>
        /// Dialog type
        /// </summary>
        private static Dialog dialog;

        /// <summary>
        /// Input box
        /// </summary>
        private static InputBox inputBox;

        /// <summary>
        /// Indicates whether profile's server availability checked
        /// </summary>
        private static bool isProfileServerAvailabilityChecked;

        /// <summary>
        /// Indicates whether select next pilot clicked
        /// </summary>
        private static bool selectNextPilotClicked;

        /// <summary>
        /// Indicates whether select previous pilot clicked
        /// </summary>
        private static bool selectPrevPilotClicked;

        /// <summary>
        /// Indicates whether store restore pressed
        /// </summary>
        private static bool storeRestorePressed;

        /// <summary>
        /// Delegate with many parameters
        /// </summary>
        private static Delegates.DelegateWithManyParameters bp;

        /// <summary>
        /// Left position
        /// </summary>
        private static readonly int Left = 120;

        /// <summary>
        /// Left position without scaling
        /// </summary>
        private static readonly int LeftNotScaleFrom = Consts.MainWindowLeftNotScaleFrom;

        /// <summary>
        /// Top position
        /// </summary>
        private static readonly int Top = 63;

        /// <summary>
        /// Top position without scaling
        /// </summary>
        private static readonly int TopNotScaleFrom = Consts.MainWindowTopNotScaleFrom;

        /// <summary>
        /// Slider
        /// </summary>
        private static readonly GuiMenuSlider slider = new GuiMenuSlider();

        /// <summary>
        /// Pilot's info left offset
        /// </summary>
        private static int pilotInfoLeftOffset = 10;

        /// <summary>
        /// Gets or sets a value indicating whether don't show keyboard
        /// </summary>
        public static bool DontShowKeyboard { get; set; }

        /// <summary>
        /// Dialog types
        /// </summary>
        private enum Dialog
        {
            /// <summary>
            /// ViewPilotStatistic is the first member and so the enum's zero value, which means the
            /// static dialog field is in this mode before anything assigns it.
            /// </summary>
            ViewPilotStatistic,
            ViewRewards,
            CreatePilot,
            /// <summary>
            /// DrawMainBox has no case for DeletePilot, so nothing is drawn in the main box in this
            /// mode; OnCreateClick turns it back into ViewPilotStatistic.
            /// </summary>
            DeletePilot 
        }

        /// <summary>
        /// Awake procedure
        /// </summary>
        public static void Awake()
        { 
            // The mode is reset to viewing first because InitializeDialogForCreatingPilot does
            // nothing while the mode is already CreatePilot; resetting here makes CheckNoPilots
            // build a fresh input box on each visit when the list is empty.
            InitializeDialogForViewingPilot();
            CheckNoPilots();

            // Initialize helicopter
            InitializeHelicopter(); 
        }

        /// <summary>
        /// Back to main menu
        /// </summary>
        public static void Back()
        {
            // inputBox stays null until the creation form has been opened once, and afterwards
            // keeps the last box even in viewing mode, so the keyboard is hidden whenever a box
            // exists.
            if (inputBox != null)
            {
                inputBox.HideKeyboard();
            }

            // With no pilots the screen cannot be left; DrawBackButton also draws the button
            // disabled in that case.
            if (!Profile.NoPilots)
            {
                GuiMenuCommon.Helicopter.InitializeHelicopter();
                GuiMenuCommon.Click.OnNextDialogClick(GameDialog.MainMenu, 0.0f);
            }
        }

        /// <summary>
        /// Gui's procedure
        /// </summary>
        public static void OnGui()
        { 
            // Checked on every pass, not only in Awake, so a list emptied by deleting the last
            // pilot lands on the creation form on the next pass.
            CheckNoPilots(); 
            DrawBackButton();
            DrawTitle();
            DrawMainBox();
            // Drawing follows call order, so the create button is drawn after the main box and
            // over it.
            DrawCreateButton();
        }

        /// <summary>
        /// Reset store restore button's pressing
        /// </summary>
        public static void ResetStoreRestorePressed()
        {
            // Clears the only flag that disables the store and restore buttons; this class never
            // sets it back to false anywhere else, so until this is called both buttons stay
            // disabled and TryToRestoreIfNoPilots won't start a restore.
            storeRestorePressed = false;
        }

        /// <summary>
        /// Update's procedure
        /// </summary>
        public static void Update()
        {
            // Advances the slider once per frame; DrawListOfRewards reads it when the rewards view
            // is drawn.
            slider.Update();
        }

        /// <summary>
        /// Cancel creating of a new pilot procedure
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void CancelCreateNewPilot(object[] objects)
        {
            // Cancel returns to viewing mode; if there are still no pilots, the next pass's
            // CheckNoPilots finds the mode is not CreatePilot and builds a new form at once.
            InitializeDialogForViewingPilot();
        }

        /// <summary>
        /// Check whether there are no pilots
        /// </summary>
        private static void CheckNoPilots()
        {
            // Only switches into creation mode; leaving it is done by CancelCreateNewPilot or by a
            // successful creation.
            if (Profile.NoPilots)
            {
                InitializeDialogForCreatingPilot();
            }
        }

        /// <summary>
        /// Create a new pilot procedure
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void CreateNewPilot(object[] objects)
        {
            // When PilotHelper.CreateNewPilot reports failure, the mode and input box stay as they
            // are so the name can be edited and submitted again.
            if (PilotHelper.CreateNewPilot(inputBox.Text))
            {
                // On success the preview helicopter is destroyed before the shop dialog opens.
                GuiMenuCommon.Helicopter.DestroyHelicopter();
                GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Shop, 0.0f);
            }
        }

        /// <summary>
        /// Delete the current pilot procedure
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void DeleteCurrentPilot(object[] objects)
        {
            // The first remaining pilot becomes selected whatever position the deleted one had;
            // deleting the third of three pilots selects the first.
            Profile.Pilots.Remove(Profile.Pilot);
            if (!Profile.NoPilots)
            {
                Profile.Pilot = Profile.Pilots[0];
                Profile.Pilot.IsSelected = true;
            }

            // The changed list is synchronized with PlayerPrefs before the view is rebuilt below.
            Profile.SynchronizeWithPlayerPrefs(true);

            // With no pilots left the helicopter is removed and the creation form opens straight
            // away; otherwise the helicopter is set up again.
            if (Profile.NoPilots)
            {
                GuiMenuCommon.Helicopter.DestroyHelicopter();
                InitializeDialogForCreatingPilot();
            }
            else
            {
               GuiMenuCommon.Helicopter.InitializeHelicopter(); 
            }            
        }

        /// <summary>
        /// Draw arrows
        /// </summary>
        private static void DrawArrows()
        {
            // Arrows appear only with two or more pilots. Both flags are recomputed on every pass
            // from the selected index before being passed by reference to DrawArrows.
            if (Profile.PilotsCount > 1)
            {
                // The previous flag is true only at index 0 and the next flag only at the last
                // index; with three pilots and index 2 that gives previous false and next true.
                if (Profile.IndexOfPilot == 0)
                {
                    selectPrevPilotClicked = true;
                }
                else
                {
                    selectPrevPilotClicked = false;
                }

                if (Profile.IndexOfPilot == Profile.PilotsCount - 1)
                {
                    selectNextPilotClicked = true;
                }
                else
                {
                    selectNextPilotClicked = false;
                }

                GuiMenuCommon.Draw.DrawArrows(SelectPreviousPilot, null, SelectNextPilot, null, false, ref selectPrevPilotClicked, ref selectNextPilotClicked, 30, 860, 280, -1);
            }
        }

        /// <summary>
        /// Draw back button
        /// </summary>
        private static void DrawBackButton()
        {
            string text = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
            // The back button is enabled only while a pilot exists, matching the guard in Back.
            GuiMenuCommon.Draw.DrawMainTopButton(text, Back, !Profile.NoPilots);
        }

        /// <summary>
        /// Draw the main window
        /// </summary>
        private static void DrawBox()
        {
            GuiMenuCommon.Draw.DrawMainWindow(null);
        }

        /// <summary>
        /// Draw buttons
        /// </summary>
        private static void DrawButtons()
        {
            string text = LocalizationManager.ToLocalizedString(LocalizationKey.Delete);

            // Delete only opens a confirmation alert; the pilot is removed in DeleteCurrentPilot
            // after confirming.
            GuiMenuCommon.Draw.DrawRightButtonOnMainWindow(OnDeleteClick, null, text);
            DrawFacebookButton();
            DrawStoreRestoreButtons();
        }

        /// <summary>
        /// Draw create button
        /// </summary>
        private static void DrawCreateButton()
        {
            // Hidden in the rewards view and in the creation form, so a new pilot can only be
            // started from the statistics view.
            if (dialog == Dialog.ViewPilotStatistic)
            {
                GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.CreateNewPilot).ToUpper(), OnCreateClick, -1);
            }
        }

        /// <summary>
        /// Draw create a new pilot
        /// </summary>
        private static void DrawCreateNewPilot()
        {
            // The input box draws itself; the restore button below it appears only when there are
            // no pilots.
            inputBox.OnGui();
            DrawRestoreBigButton();
        }

        /// <summary>
        /// Draw facebook button
        /// </summary>
        private static void DrawFacebookButton()
        {
            // The Facebook button exists only on iOS builds.
            if (Version.IsIOs)
            { 
                string text;

                // The stored Facebook name is shown only when it is non-empty and the session is
                // logged in; otherwise the fixed login text is shown.
                if (!string.IsNullOrEmpty(Profile.ProfileData.FacebookName) && FacebookBinding.isLoggedIn())
                {
                    text = Profile.ProfileData.FacebookName;
                }
                else
                {
                    text = "Login Facebook";
                }

                GuiMenuCommon.Draw.DrawLeftButtonOnMainWindow(
                    o =>
                    {
                        // When logged out a click starts the login; when logged in it opens the
                        // stored link, clears the stored name and logs out, so the next pass shows
                        // the login text again.
                        if (!FacebookBinding.isLoggedIn())
                        {
                            FacebookBinding.login();
                        }
                        else
                        {
                            Application.OpenURL(Profile.ProfileData.FacebookLink);
                            Profile.ProfileData.FacebookName = string.Empty;
                            FacebookBinding.logout();
                        }
                    },
                    null,
                    text);
            }
        }

        /// <summary>
        /// Draw last stored string
        /// </summary>
        private static void DrawLastStoredString()
        {
            // The label is drawn only when a last synchronization time has been stored.
            if (!string.IsNullOrEmpty(Profile.ProfileData.ProfileLastTimeSynchronized))
            {
                FontHelper.SetFontSize(FontSize.Pt24);

                // The row is placed at 615 when the vertical multiplier is no larger than the size
                // multiplier, and at 605 otherwise.
                int top = DeviceMultipliers.VerticalMultiplier <= DeviceMultipliers.SizeMultiplier ? 535 + 80 : 535 + 70;
                Rect pos = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 5, top, 500, 100, 0, 640);

                GUIStyle style = StyleHelper.LabelStyle;
                style.normal.textColor = ColorHelper.DarkGreyColor;

                // The localized text is used as a format string with the stored time as its only
                // argument.
                string lastStoredText = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.LastStoredAt), Profile.ProfileData.ProfileLastTimeSynchronized);
                LabelHelper.GuiLabel(pos, lastStoredText, style);
            }
        }

        /// <summary>
        /// Draw the main box
        /// </summary>
        private static void DrawMainBox()
        {
            // Both viewing modes share DrawPilot, which decides between statistics and rewards
            // itself.
            switch (dialog)
            {
                case Dialog.ViewPilotStatistic:
                case Dialog.ViewRewards:
                    DrawPilot();
                    break;
                case Dialog.CreatePilot:
                    DrawCreateNewPilot();
                    break;
            }
        }

        /// <summary>
        /// Draw no rewards
        /// </summary>
        private static void DrawNoRewards()
        {
            // Shown in the rewards view when the list is empty, at the same position DrawRewards
            // gives the reward list.
            FontHelper.SetFontSize(FontSize.Pt30);

            GUIStyle style = StyleHelper.LabelStyle;
            style.normal.textColor = ColorHelper.LightBlueColor;
            style.alignment = TextAnchor.MiddleCenter;

            string text = LocalizationManager.ToLocalizedString(LocalizationKey.NoRewardsYet);

            Rect pos = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Left + 30, Top + 235, 650, 200, LeftNotScaleFrom, TopNotScaleFrom);
            LabelHelper.GuiLabel(pos, text, style);            
        }

        /// <summary>
        /// Draw a parameter on the first line
        /// </summary>
        /// <param name="parameterName">parameter's name</param>
        /// <param name="parameterValue">parameter's value</param>
        /// <param name="currentLeftOffset">current left offset</param>
        private static void DrawParameterOnTheFirstLine(string parameterName, string parameterValue, ref int currentLeftOffset)
        {
            int top = 75;

            bool tooBig = false;
            // With tooBig false each parameter is followed by a 25-unit gap and names are limited
            // to MaxNameLength, 10 characters.
            int scaledFurtherOffset = tooBig ? 15 : 25;
            int nameMaxLength = tooBig ? 5 : MaxNameLength;

            // DrawStatisticsParameter returns a width that is added to the offset, so the next
            // parameter starts right after this one.
            currentLeftOffset += GuiMenuCommon.Draw.DrawStatisticsParameter(Left + currentLeftOffset, Top + top, parameterName, parameterValue, LeftNotScaleFrom, TopNotScaleFrom, true, false, widthForCentred: 700, nameMaxLength: nameMaxLength);
            currentLeftOffset += scaledFurtherOffset;
        }

        /// <summary>
        /// Draws parameters of a pilot on the first line
        /// </summary>
        private static void DrawParametersOnTheFirstLine()
        {
            // Starts from pilotInfoLeftOffset, which the previous pass set so the row is centred.
            int currentLeftOffset = pilotInfoLeftOffset;

            string parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.Frags);
            string parameterValue = Profile.Pilot.Frags.ToString();
            DrawParameterOnTheFirstLine(parameterName, parameterValue, ref currentLeftOffset);

            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.Deaths);
            // The deaths shown on this line count deaths and crashes together; the statistics
            // table lists them separately.
            parameterValue = (Profile.Pilot.Deaths + Profile.Pilot.Crashes).ToString();
            DrawParameterOnTheFirstLine(parameterName, parameterValue, ref currentLeftOffset);

            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.Flown);
            parameterValue = MoneyHelper.GetFormattedTimeHourMinutesString(Profile.Pilot.FlightSeconds, false, false, false);
            DrawParameterOnTheFirstLine(parameterName, parameterValue, ref currentLeftOffset);

            // Centres the row for the next pass within 715 units: starting at 10 with three
            // parameters of 150 each plus 25-unit gaps ends at 535, a row 525 wide, so the next
            // start is (715 - 525) / 2 = 95. From 95 the row ends at 620, again 525 wide, so the
            // value holds steady while the widths stay the same; only the first pass is drawn at
            // 10.
            pilotInfoLeftOffset = (715 - (currentLeftOffset - pilotInfoLeftOffset)) / 2;
        }

        /// <summary>
        /// Draws parameters of a pilot on the second line
        /// </summary>
        private static void DrawParametersOnTheSecondLine()
        {
            int top = 125; 
            GuiMenuCommon.Draw.DrawExperienceLine(Left + 5, Top + top, LeftNotScaleFrom, TopNotScaleFrom, null, null);
        }

        /// <summary>
        /// Draws a pilot
        /// </summary>
        private static void DrawPilot()
        {
            // The window is drawn first so arrows, info and content are drawn over it.
            DrawBox();
            DrawArrows();
            DrawPilotInfo(); 
            DrawStatisticAwardsButtons();
            DrawPilotContent();

            // Delete, Facebook, store and restore buttons appear only in statistics mode.
            if (dialog == Dialog.ViewPilotStatistic)
            {
                DrawButtons();
            }
        }

        /// <summary>
        /// Draws a pilot's content
        /// </summary>
        private static void DrawPilotContent()
        {
            // Statistics mode shows the three-column table and up to seven reward icons; rewards
            // mode shows the full list driven by the slider.
            if (dialog == Dialog.ViewPilotStatistic)
            {
                DrawStatistic();
                DrawRewardsUnderStatistics();
            }
            else
            {
                DrawRewards();
            }
        }

        /// <summary>
        /// Draws a pilot's info
        /// </summary>
        private static void DrawPilotInfo()
        {
            DrawRankAndName();
            DrawParametersOnTheFirstLine();
            DrawParametersOnTheSecondLine();
        }

        /// <summary>
        /// Draw rank and name
        /// </summary>
        private static void DrawRankAndName()
        {
            // The rank is read once and used for both its texture and its label.
            Rank rank = Profile.Pilot.Rank;
        
            // The info background is drawn first, one unit left of the rank and 8 units lower, so
            // the rank and name are drawn over it.
            GuiMenuCommon.Draw.DrawProfileInfoTexture(LeftNotScaleFrom, TopNotScaleFrom, Left - 1, Top + 8);
            GuiMenuCommon.Draw.DrawProfileRankTexture(rank, LeftNotScaleFrom, TopNotScaleFrom, Left, Top);
            GuiMenuCommon.Draw.DrawProfileRankLabel(rank, LeftNotScaleFrom, TopNotScaleFrom, Left, Top);
            GuiMenuCommon.Draw.DrawProfilePilotName(Profile.Pilot.Name, LeftNotScaleFrom, TopNotScaleFrom, Left, Top);
        }

        /// <summary>
        /// Draw restore big button
        /// </summary>
        private static void DrawRestoreBigButton()
        {
            // Not on web builds, and only while there are no pilots.
            if (!Version.IsWeb)
            {
                if (Profile.NoPilots)
                {
                    // An automatic restore is tried before drawing; because it sets
                    // storeRestorePressed, the button is then disabled until
                    // ResetStoreRestorePressed runs.
                    TryToRestoreIfNoPilots();
                    bool enabled = NetworkManager.IsInternetAvailable && !storeRestorePressed;
                    GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.Restore).ToUpper(), OnRestoreClick, -1, -1, -1, -1, enabled);
                }
            }
        }

        /// <summary>
        /// Draw rewards
        /// </summary>
        private static void DrawRewards()
        {
            List<RewardBase> gottenRewards = RewardHelper.AllGottenRewardsForCurrentPilot;

            if (gottenRewards.Count > 0)
            {
                // The list uses the same position as DrawNoRewards and the shared slider advanced
                // in Update.
                GuiMenuCommon.Draw.DrawListOfRewards(gottenRewards, slider, Left + 30, Top + 235, LeftNotScaleFrom, TopNotScaleFrom, 2);
            }
            else
            {
                DrawNoRewards();
            }
        }

        /// <summary>
        /// Draw rewards under statistics
        /// </summary>
        private static void DrawRewardsUnderStatistics()
        {
            List<RewardBase> gottenRewards = RewardHelper.AllGottenRewardsForCurrentPilot;

            if (gottenRewards.Count > 0)
            {
                int maxTakeCount = 7;
                int step = 90;
                // At most seven icons are shown, each 90 units apart, centred within 715 units.
                int shownCount = Mathf.Min(gottenRewards.Count, maxTakeCount);

                // Both bounds make the loop run shownCount times.
                for (int i = 0; i < gottenRewards.Count && i < maxTakeCount; i++)
                {
                    RewardBase reward = gottenRewards[i];
                    Texture texture = reward.Texture;

                    // With three rewards the first icon sits at Left + (715 - 270) / 2 = Left +
                    // 222 after integer division, the next at Left + 312 and Left + 402; the size
                    // is the texture's own width and height.
                    Rect pos = RectHelper.CreateScaledRect(ScaleType.ScalePosition, Left + (715 - shownCount * step) / 2 + i * step, Top + 400, texture.width, texture.height, LeftNotScaleFrom, TopNotScaleFrom);
                    GUI.DrawTexture(pos, texture);
                    // Each icon is also a button that switches to the rewards view.
                    ButtonHelper.Button(pos, OnRewardCilck, null);
                }
            }            
        }

        /// <summary>
        /// Draw statistic
        /// </summary>
        private static void DrawStatistic()
        {
            // The columns are numbered 0, 1 and 2, and DrawStatisticParameter places them by that
            // number.
            DrawStatisticFirstColumn();
            DrawStatisticSecondColumn();
            DrawStatisticThirdColumn();
        }

        /// <summary>
        /// Draw statistic and awards buttons
        /// </summary>
        private static void DrawStatisticAwardsButtons()
        { 
            // Some settings
            var alignment = TextAnchor.UpperCenter; 
            var setLocked = false;
            var clickable = true; 

            // Both mode buttons share left 293 and width 240; the rewards button is shifted by 160
            // and passes true where the statistics button passes false.
            int left = 293;
            int width = 240;
            int secondButtonOffset = 160;
            string text;
            var pressed = false;            

            // Statistic button
            text = LocalizationManager.ToLocalizedString(LocalizationKey.Statistics); 
            // pressed is true for the button of the current mode, and its negation goes into the
            // other flag argument, so the two buttons always get opposite values.
            pressed = dialog == Dialog.ViewPilotStatistic;
            GuiMenuCommon.Draw.DrawRightButtonsOnAnyWindow(OnStatisticCilck, null, text, left, width, LeftNotScaleFrom, TopNotScaleFrom, 0, 0, false, alignment, setLocked, false, !pressed, false, pressed, clickable, false);

            // Award button
            text = LocalizationManager.ToLocalizedString(LocalizationKey.Rewards); 
            pressed = dialog == Dialog.ViewRewards;
            GuiMenuCommon.Draw.DrawRightButtonsOnAnyWindow(OnRewardCilck, null, text, left, width, LeftNotScaleFrom, TopNotScaleFrom, secondButtonOffset, 0, true, alignment, setLocked, false, !pressed, false, pressed, clickable, false);
        }

        /// <summary>
        /// Draw statistic - the first column
        /// </summary>
        private static void DrawStatisticFirstColumn()
        {
            // Column index
            var columnNumber = 0;

            // Statistic parameters
            // Index
            int index;

            // Frags at multiplayer
            index = 0;
            // The index starts at 0 in each column, and DrawStatisticParameter increments it, so
            // the four rows stack downwards.
            var parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.FragsAtMultiplayer);
            var parameterValue = Profile.Pilot.FragsOnPlayers.ToString();
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);

            // Frags at singleplayer
            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.FragsAtSingleplayer);
            parameterValue = Profile.Pilot.FragsOnBots.ToString();
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);

            // Deaths
            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.Deaths);
            parameterValue = Profile.Pilot.Deaths.ToString();
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);

            // Crashes
            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.Crashes);
            parameterValue = Profile.Pilot.Crashes.ToString();
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);
        }

        /// <summary>
        /// Draw a parameter
        /// </summary>
        /// <param name="index">parameter index</param>
        /// <param name="parameterName">parameter name</param>
        /// <param name="parameterValue">parameter value</param>
        /// <param name="columnNumber">column number</param>
        private static void DrawStatisticParameter(ref int index, string parameterName, string parameterValue, int columnNumber)
        {
            // Width
            int width = columnNumber == 2 ? 235 : 200;

            // Left offset for every column
            int columnLeftOffset = 220;
            // Column 1 at index 2 lands at left 120 + 30 + 220 = 370 and top 63 + 245 + 60 = 368;
            // columns 0 and 1 are 200 wide, column 2 is 235.
            int lineHeight = 30; 
            int left = Left + 30 + columnNumber * columnLeftOffset;
            int top = Top + 245 + index * lineHeight;

            FontHelper.SetFontSize(FontSize.Pt24);
            GUIStyle style = StyleHelper.LabelStyle;
            style.normal.textColor = ColorHelper.LightBlueColor;
            style.alignment = TextAnchor.UpperLeft;

            Rect pos = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, lineHeight, LeftNotScaleFrom, TopNotScaleFrom);
            // Name and value share one rectangle: the name is left-aligned in light blue and the
            // value right-aligned in orange, so they sit at opposite ends of the row.
            LabelHelper.GuiLabel(pos, parameterName, style);

            style.normal.textColor = ColorHelper.OrangeColor;
            style.alignment = TextAnchor.UpperRight;
            LabelHelper.GuiLabel(pos, parameterValue, style);

            // Incremented through the reference so the caller's next row goes one line lower.
            index++;
        }

        /// <summary>
        /// Draw statistic - the second column
        /// </summary>
        private static void DrawStatisticSecondColumn()
        {
            // Column index
            var columnNumber = 1;

            // Statistic parameters
            // Index
            int index;

            // Games won
            index = 0;
            var parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.GamesWon);
            // Games won add the NotOnlyBot counters of the three modes, while lost, joined and
            // left add the plain counters.
            var parameterValue = (Profile.Pilot.DeathMatchWonNotOnlyBot + Profile.Pilot.TeamWonNotOnlyBot + Profile.Pilot.VictimWonNotOnlyBot).ToString();
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);

            // Games lost
            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.GamesLost);
            parameterValue = (Profile.Pilot.DeathMatchLost + Profile.Pilot.TeamLost + Profile.Pilot.VictimLost).ToString();
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);

            // Games joined
            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.GamesJoined);
            parameterValue = (Profile.Pilot.DeathMatchJoined + Profile.Pilot.TeamJoined + Profile.Pilot.VictimJoined).ToString();
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);

            // Games left
            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.GamesLeft);
            parameterValue = (Profile.Pilot.DeathMatchLeft + Profile.Pilot.TeamLeft + Profile.Pilot.VictimLeft).ToString();
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);
        }

        /// <summary>
        /// Draw statistic - the third column
        /// </summary>
        private static void DrawStatisticThirdColumn()
        {
            // Column index
            var columnNumber = 2;

            // Statistic parameters
            // Index
            int index;

            // Bullet accuracy
            index = 0;
            var parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.BulletAccuracy);
            // With no shots the localized not-shot text is shown in place of a division by zero;
            // otherwise multiplying by 100.0f first makes the division floating point, so 7 hits
            // of 20 shots give 35.00% in the current culture's format.
            var parameterValue = Profile.Pilot.BulletShotCount == 0 ? LocalizationManager.ToLocalizedString(LocalizationKey.NotShot) : (100.0f * Profile.Pilot.BulletHitCount / Profile.Pilot.BulletShotCount).ToString("0.00") + "%";
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);

            // Missile accuracy
            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.MissileAccuracy);
            parameterValue = Profile.Pilot.RocketShotCount == 0 ? LocalizationManager.ToLocalizedString(LocalizationKey.NotShot) : (100.0f * Profile.Pilot.RocketHitCount / Profile.Pilot.RocketShotCount).ToString("0.00") + "%";
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);

            // Guided rocket accuracy
            parameterName = LocalizationManager.ToLocalizedString(LocalizationKey.GuidedAccuracy);
            parameterValue = Profile.Pilot.AutoRocketShotCount == 0 ? LocalizationManager.ToLocalizedString(LocalizationKey.NotShot) : (100.0f * Profile.Pilot.AutoRocketHitCount / Profile.Pilot.AutoRocketShotCount).ToString("0.00") + "%";
            DrawStatisticParameter(ref index, parameterName, parameterValue, columnNumber);
        }

        /// <summary>
        /// Draw Store & Restore local buttons
        /// </summary>
        private static void DrawStoreRestoreButtons()
        {
            // Store and restore buttons are not drawn on web builds.
            if (!Version.IsWeb)
            {
                // Some settings
                var alignment = TextAnchor.UpperCenter;
                var setLocked = false;

                int left = 0;
                int width = 154;
                int top = Top + Consts.MainWindowRightButtonTopOffset;

                // Store button
                var enabled = NetworkManager.IsInternetAvailable && !storeRestorePressed;
                string text = LocalizationManager.ToLocalizedString(LocalizationKey.Save);
                GuiMenuCommon.Draw.DrawRightButtonsOnAnyWindow(OnStoreClick, null, text, left, top, LeftNotScaleFrom, TopNotScaleFrom, 0, 0, false, alignment, setLocked, false, enabled && !Profile.NoPilots, false, false, false, false); 

                // Restore button
                text = LocalizationManager.ToLocalizedString(LocalizationKey.Restore);
                // The restore button shares the store button's position and is shifted right by
                // 154 units.
                GuiMenuCommon.Draw.DrawRightButtonsOnAnyWindow(OnRestoreClick, null, text, left, top, LeftNotScaleFrom, TopNotScaleFrom, width, 0, true, alignment, setLocked, false, enabled, false, false, false, false);
            }
        }

        /// <summary>
        /// Draw title
        /// </summary>
        private static void DrawTitle()
        {
            string title = LocalizationManager.ToLocalizedString(LocalizationKey.Profile);
            string text = LocalizationManager.ToLocalizedString(LocalizationKey.CreateOrDeleteProfile);
            // Title and subtitle are both localized on every pass.
            GuiMenuCommon.Draw.DrawTitle(title, text);
        }        

        /// <summary>
        /// Draw view all rewards big button
        /// </summary>
        private static void DrawViewAllRewardsBigButton()
        {
            // Draws the localized, upper-cased label as a bottom central button that calls
            // ViewAllRewards.
            GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.ViewAllRewards).ToUpper(), ViewAllRewards, -1);
        }

        /// <summary>
        /// Initializes the dialog for creating a pilot
        /// </summary>
        private static void InitializeDialogForCreatingPilot()
        {
            // The guard matters because CheckNoPilots calls this on every pass while there are no
            // pilots; without it a new input box would replace the typed text each frame.
            if (dialog != Dialog.CreatePilot)
            {
                dialog = Dialog.CreatePilot;
                // DontShowKeyboard works once: it is read and then cleared, so it suppresses the
                // keyboard only for the next form built.
                bool showKeyboard = !DontShowKeyboard;

                DontShowKeyboard = false;
                inputBox = new InputBox(string.Empty, LocalizationManager.ToLocalizedString(LocalizationKey.CreateNewPilot).ToUpper(), LocalizationManager.ToLocalizedString(LocalizationKey.EnterYourName), MaxNameLength, CreateNewPilot, null, CancelCreateNewPilot, null, showKeyboard);
            }
        }

        /// <summary>
        /// Initializes the dialog for viewing a pilot
        /// </summary>
        private static void InitializeDialogForViewingPilot()
        {
            // Clears both arrow flags; DrawArrows recomputes them anyway before drawing.
            dialog = Dialog.ViewPilotStatistic;
            selectPrevPilotClicked = false;
            selectNextPilotClicked = false; 
        }

        /// <summary>
        /// Initializes a helicopter
        /// </summary>
        private static void InitializeHelicopter()
        {
            // Not passing a dialog of a pilot's creation
            if (dialog != Dialog.CreatePilot)
            {
                // In creation mode, which Awake enters when there are no pilots, no helicopter is
                // set up.
                GuiMenuCommon.Helicopter.InitializeHelicopter();
            }
        }

        /// <summary>
        /// On create a new pilot procedure
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void OnCreateClick(object[] objects)
        {
            // DeletePilot mode is treated as the statistics view before the checks below.
            if (dialog == Dialog.DeletePilot)
            {
                dialog = Dialog.ViewPilotStatistic;
            }

            if (dialog != Dialog.CreatePilot)
            {
                // At most five pilots; with five already, a notification is shown and the form is
                // not opened.
                if (Profile.PilotsCount < 5)
                {
                    InitializeDialogForCreatingPilot();
                }              
                else
                {
                    AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.CannotCreateMoreThanFivePilots));
                }
            }
        }

        /// <summary>
        /// On delete a pilot procedure
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void OnDeleteClick(object[] objects)
        {
            // The pilot's name is appended to the localized question, and DeleteCurrentPilot runs
            // as the alert's callback.
            AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation), LocalizationManager.ToLocalizedString(LocalizationKey.DoYouReallyWantToDelete) + Profile.Pilot.Name + "?", true, DeleteCurrentPilot);
        }

        /// <summary>
        /// On restore on current device click
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void OnRestoreClick(object[] objects)
        {
            // Setting the flag disables both store and restore buttons until
            // ResetStoreRestorePressed is called.
            storeRestorePressed = true;
            PlayerProfileHelper.RestoreProfile(true);
        }

        /// <summary>
        /// On reward's click
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void OnRewardCilck(object[] objects)
        {
            dialog = Dialog.ViewRewards;
        }        

        /// <summary>
        /// On statistic's click
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void OnStatisticCilck(object[] objects)
        {
            dialog = Dialog.ViewPilotStatistic;
        }

        /// <summary>
        /// Store on the server on current device click
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void OnStoreClick(object[] objects)
        {
            // Storing needs a pilot; the button is already disabled without one, and this guard
            // also protects the handler itself.
            if (!Profile.NoPilots)
            {
                storeRestorePressed = true;
                PlayerProfileHelper.StoreProfileConfirm();
            }
        }

        /// <summary>
        /// Select next pilot procedure
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void SelectNextPilot(object[] objects)
        { 
            // Both arrow flags are held true while the pilot changes and cleared afterwards.
            selectPrevPilotClicked = true;
            selectNextPilotClicked = true;

            // At the last index nothing changes; with three pilots and index 1 the selection moves
            // to Pilots[2] and OnPilotChange runs.
            if (Profile.IndexOfPilot < Profile.PilotsCount - 1)
            {
                Profile.Pilot = Profile.Pilots[Profile.IndexOfPilot + 1];
                PilotHelper.OnPilotChange(); 
            }

            selectPrevPilotClicked = false;
            selectNextPilotClicked = false;
        }

        /// <summary>
        /// Select previous pilot procedure
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void SelectPreviousPilot(object[] objects)
        { 
            selectPrevPilotClicked = true;
            selectNextPilotClicked = true;

            // At index 0 nothing changes; otherwise the pilot one position earlier is selected and
            // OnPilotChange runs.
            if (Profile.IndexOfPilot > 0)
            {
                Profile.Pilot = Profile.Pilots[Profile.IndexOfPilot - 1];
                PilotHelper.OnPilotChange();
            }

            selectPrevPilotClicked = false;
            selectNextPilotClicked = false;
        }

        /// <summary>
        /// Try to restore profile if there are no pilots
        /// </summary>
        private static void TryToRestoreIfNoPilots()
        {
            if (Profile.NoPilots)
            {
                // isProfileServerAvailabilityChecked is never cleared in this class, so only the
                // first pass with no pilots, internet available and nothing pending starts an
                // automatic restore.
                if (!isProfileServerAvailabilityChecked && NetworkManager.IsInternetAvailable && !storeRestorePressed)
                {
                    isProfileServerAvailabilityChecked = true;
                    storeRestorePressed = true;
                    PlayerProfileHelper.RestoreProfile(false);
                }
            }
        }

        /// <summary>
        /// View all rewards procedure
        /// </summary>
        /// <param name="objects">some objects</param>
        private static void ViewAllRewards(object[] objects)
        {
        }
    }
}
