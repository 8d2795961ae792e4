/*
 * Runs the mission-selection menu: a fixed list of mission descriptions is shown as a horizontal
 * strip of icons. The selected mission gets a picture, a description, difficulty buttons and a
 * Play button, and on non-mobile platforms a keyboard helper offers the same choices. All state is
 * static: selectedMissionIndex picks the entry that every draw and click reads, and each
 * description object stores its own ComplexityDegree, which Play passes on to PlayerFactory. Awake
 * runs when the menu opens: it picks the starting mission and difficulty and arms justAwaked, so
 * the first DrawIcons pass scrolls the strip to that mission. Update and OnGui are called per
 * frame, and OnGui routes clicks to the On*Click handlers.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;
using Object = UnityEngine.Object;

public static class GuiMenuChooseMission
{
    /// <summary>
    /// Starting index used by the static constructor and by Awake, until SelectLastAvailableMission
    /// replaces it.
    /// </summary>
    private const int DefaultMissionIndex = 1;

    /// <summary>
    /// This order is the icon order, the slider position and the keyboard wrap order. Each entry
    /// keeps its own ComplexityDegree, so the difficulty chosen for a mission stays on that object
    /// between visits to the menu until InitializeComplexityDegree overwrites it.
    /// </summary>
    public static List<MissionDescriptionBase> AllMissions;
    /// <summary>
    /// When true, SelectLastAvailableMission skips restoring the mission last loaded by
    /// PlayerFactory; OnPlayClick clears it.
    /// </summary>
    public static bool PilotChanged;

    static GuiMenuChooseMission()
    {
        AllMissions = new List<MissionDescriptionBase>
                          {
                              new MissionDescriptionTutorial(),
                              new MissionDescriptionTrainingRings(),
                              new MissionDescriptionTrainingTargets(),
                              new MissionDescriptionTrainingDeathmatch(),
                              new MissionDescriptionDefence(),
                              new MissionDescriptionAttack(),
                              new MissionDescriptionShip(),
                              new MissionDescriptionSurvival(),
                              new MissionDescriptionSave()
                          };
        justAwaked = true;
        selectedMissionIndex = DefaultMissionIndex;
    }

    private static ComplexityDegree ComplexityDegree
    {
        // Difficulty stored on the currently selected description.
        get { return AllMissions[selectedMissionIndex].ComplexityDegree; }
    }

    public static void Awake()
    {
        // Resets the same state as the static constructor, because the static class lives on
        // between visits to the menu.
        justAwaked = true;
        selectedMissionIndex = DefaultMissionIndex;
        GuiMenuCameraHelper.StartRotation(GameDialog.ChooseMission);
        // Re-enables the touch checks that OnBackClick turns off when leaving.
        GuiMenuCommon.SliderForIcons.IsNeedingToCheckTouch = true;
        GuiMenuCommon.Draw.ResetDescriptionScroll();
        // Must come before InitializeSlider, which scrolls to the chosen index.
        SelectLastAvailableMission();
        InitializeSlider();

        var backTexture = CommonGameObject.Instance.LoadingLevelTextures["GUI/Textures/Menu3/MenuLoadingBack"];
        var backTextureWidth = backTexture.width;

        MenuKeyboard.Awake();
    }

    public static void Back()
    {
        // Reuses the Back button handler with no click parameters.
        OnBackClick(null);
    }

    public static void OnGui()
    {
        var caption = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
        GuiMenuCommon.Draw.DrawMainTopButton(caption, OnBackClick, null);

        var boldString = LocalizationManager.ToLocalizedString(LocalizationKey.Missions);
        // The subtitle is lower-cased and wrapped in angle brackets.
        var nonBoldString = "<" + LocalizationManager.ToLocalizedString(LocalizationKey.SelectMission).ToLower() + ">";
        GuiMenuCommon.Draw.DrawTitle(boldString, nonBoldString);

        var missionName = AllMissions[selectedMissionIndex].FullName;
        var isDoubleHeight = false;
        GuiMenuCommon.Draw.DrawMainWindowSmall(missionName, isDoubleHeight);

        GuiMenuCommon.Draw.DrawMissionImageAtWindowSmall(AllMissions[selectedMissionIndex].Picture);

        // Difficulty buttons are skipped for a mission whose Key equals that of a new
        // MissionDescriptionTrainingFreeFly instance.
        if (AllMissions[selectedMissionIndex].Key != new MissionDescriptionTrainingFreeFly().Key)
        {
            DrawComplexities();
        }

        var description = GetDescription();
        GuiMenuCommon.Draw.DrawDescriptionAtWindowSmall(description, isDoubleHeight);

        DrawIcons();

        DrawCentralButton();

        // Keyboard handling works only off mobile; Update makes the same check.
        if (!Version.IsMobileOs)
        {
            MenuKeyboard.OnGui();
        }
    }

    private static void DrawCentralButton()
    {
        var caption = LocalizationManager.ToLocalizedString(LocalizationKey.Play).ToUpper();
        // Play is enabled only when the selected mission can be played at its stored difficulty,
        // so a locked difficulty disables it.
        var isEnabled = MissionHelper.CanPlayMission(
            AllMissions[selectedMissionIndex].Key, AllMissions[selectedMissionIndex].ComplexityDegree);
        GuiMenuCommon.Draw.DrawBottomCentralButton(
            caption, OnPlayClick, Consts.MainWindowSmallLeft + 426,
            414, Consts.MainWindowSmallLeftNotScaleFrom,
            Consts.MainWindowSmallTopNotScaleFrom, isEnabled);
    }

    public static void Update()
    {
        if (!Version.IsMobileOs)
        {
            MenuKeyboard.Update();
        }
    }
    
    private static void DrawComplexities()
    {
        // The tutorial gets no difficulty buttons either.
        if (AllMissions[selectedMissionIndex] is MissionDescriptionTutorial)
        {
            return;
        }

        // Draws one button per enum member. The three Get...ForComplexityDegree helpers throw for
        // any member other than Easy, Normal and Hard, so a new member needs a case in each of
        // them.
        foreach (ComplexityDegree cd in Enum.GetValues(typeof(ComplexityDegree)))
        {
            var index = GetIndexForComplexityDegree(cd);
            var label = GetLabelForComplexityDegree(cd);
            var texture = GetTextureForComplexityDegree(cd);
            var isSelected = cd == AllMissions[selectedMissionIndex].ComplexityDegree;
            var opacity = GetOpacityForComplexityDegree(cd);
            var isEnabled = MissionHelper.CanPlayMission(AllMissions[selectedMissionIndex].Key, cd);
            GuiMenuCommon.Draw.DrawComplexityIconAtWindowSmall(
                texture, label, OnComplexityClick, new object[] {cd}, index, isSelected, isEnabled, opacity,
                MissionHelper.IsMissionCompleted(AllMissions[selectedMissionIndex].Key, cd));
        }
    }

    private static void DrawIcons()
    {
        // Icons are laid out inside the slider between Begin and End, and the count sets its
        // content width.
        GuiMenuCommon.SliderForIcons.BeginHorizontalSliderForIcons(AllMissions.Count);

        var missionIndex = 0;
        foreach (var missionDescription in AllMissions)
        {
            var isSelected = missionIndex == selectedMissionIndex;

            float fillPercent = 1;

            // A mission counts as unlocked when it can be played on Easy; its icon accepts clicks
            // only if it is unlocked and the slider is not moving.
            GuiMenuCommon.Draw.DrawIcon(
                missionDescription.Icon, missionDescription.ShortName.ToUpper(), OnMissionClick, new object[] {missionIndex},
                missionIndex, AllMissions.Count, isSelected, false, !GuiMenuCommon.SliderForIcons.IsMoving &&
                MissionHelper.CanPlayMission(missionDescription.Key, ComplexityDegree.Easy), fillPercent,
                true, 0, true, false, 0f, !MissionHelper.CanPlayMission(missionDescription.Key, ComplexityDegree.Easy),
                0, false);

            // A locked mission gets the lock texture drawn over its icon at the same index, with
            // half fill and clicks disabled.
            if (!MissionHelper.CanPlayMission(missionDescription.Key, ComplexityDegree.Easy))
            {
                GuiMenuCommon.Draw.DrawIcon(
                    GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionLock"],
                    missionDescription.ShortName.ToUpper(), OnMissionClick, new object[] {missionIndex}, missionIndex,
                    AllMissions.Count, isSelected, false, false, 0.5f, true, 0, true, false, 0f, false, 0, false);
            }
        
            missionIndex++;
        }

        GuiMenuCommon.SliderForIcons.EndHorizontalSlider();

        // The edge flags are copied to locals because DrawArrows takes them by ref.
        var isOnTheLeftEdge = GuiMenuCommon.SliderForIcons.IsOnTheLeftEdge;
        var isOnTheRightEdge = GuiMenuCommon.SliderForIcons.IsOnTheRightEdge;
        GuiMenuCommon.Draw.DrawArrows(
            null, null, null, null, true, ref isOnTheLeftEdge, ref isOnTheRightEdge, 7, 890, 519, 514);

        // Must be AFTER DrawIcons()
        if (justAwaked)
        {
            InitializeSlider();
            justAwaked = false;
        }
    }
    
    private static string GetDescription()
    {
        return AllMissions[selectedMissionIndex].Description;
    }

    /// <summary>
    /// Maps Easy, Normal and Hard to button slots 0, 1 and 2.
    /// </summary>
    private static int GetIndexForComplexityDegree(ComplexityDegree complexityDegree)
    {
        int index;
        switch (complexityDegree)
        {
            case ComplexityDegree.Easy:
                index = 0;
                break;

            case ComplexityDegree.Normal:
                index = 1;
                break;

            case ComplexityDegree.Hard:
                index = 2;
                break;

            default:
                throw new ArgumentException(string.Format("ComplexityDegree {0} is not supported", complexityDegree));
        }

        return index;
    }

    private static string GetLabelForComplexityDegree(ComplexityDegree complexityDegree)
    {
        string label;
        switch (complexityDegree)
        {
            case ComplexityDegree.Easy:
                label = LocalizationManager.ToLocalizedString(LocalizationKey.Easy);
                break;

            case ComplexityDegree.Normal:
                label = LocalizationManager.ToLocalizedString(LocalizationKey.Normal);
                break;

            case ComplexityDegree.Hard:
                label = LocalizationManager.ToLocalizedString(LocalizationKey.Hard);
                break;

            default:
                throw new ArgumentException(string.Format("ComplexityDegree {0} is not supported", complexityDegree));
        }

        return label;
    }

    private static float GetOpacityForComplexityDegree(ComplexityDegree complexityDegree)
    {
        // Difficulties that can't be played are drawn at 0.2 opacity; playable ones are fully
        // opaque.
        var opacity = MissionHelper.CanPlayMission(AllMissions[selectedMissionIndex].Key, complexityDegree) ? 1f : 0.2f;
        return opacity;
    }

    private static Texture GetTextureForComplexityDegree(ComplexityDegree complexityDegree)
    {
        Texture texture;
        switch (complexityDegree)
        {
            case ComplexityDegree.Easy:
                texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuEasy"];
                break;

            case ComplexityDegree.Normal:
                texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuNormal"];
                break;

            case ComplexityDegree.Hard:
                texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuHard"];
                break;

            default:
                throw new ArgumentException(string.Format("ComplexityDegree {0} is not supported", complexityDegree));
        }

        return texture;
    }

    /// <summary>
    /// Scrolls the icon strip to the selected icon: starting from zero, it moves 162 units for each
    /// index past 2. Index 5 moves by (5 - 2) * 162 = 486, while indices 0 to 2 stay at 0.
    /// </summary>
    private static void InitializeSlider()
    {
        GuiMenuCommon.SliderForIcons.ScrollPositionX = 0;

        if (selectedMissionIndex > 2)
        {
            GuiMenuCommon.SliderForIcons.MoveHorizontal((selectedMissionIndex - 2) * 162);
        }
    }

    private static void OnBackClick(object[] parameters)
    {
        // From inside a running game, the player is first sent back to the main menu, and then the
        // dialog switches.
        if (DialogsHelper.IsInGame)
        {
            PlayerFactory.Instance.GoToMenu(GameDialog.MainMenu);
        }

        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.MainMenu);
        // Touch checks stay off until Awake turns them back on.
        GuiMenuCommon.SliderForIcons.IsNeedingToCheckTouch = false;
    }

    private static void OnComplexityClick(object[] parameters)
    {
        var complexityDegree = (ComplexityDegree)parameters[0];
        // Clicks on a difficulty that can't be played are ignored.
        if (MissionHelper.CanPlayMission(AllMissions[selectedMissionIndex].Key, complexityDegree))
        {
            AllMissions[selectedMissionIndex].ComplexityDegree = (ComplexityDegree)parameters[0];
        }
    }

    private static void OnMissionClick(object[] parameters)
    {
        selectedMissionIndex = (int)parameters[0];
        // A click resets the mission's difficulty and drops any earlier choice for it.
        InitializeComplexityDegree();
    }

    /// <summary>
    /// Chooses the lowest difficulty not yet completed. With only Easy completed it ends on Normal;
    /// with Easy and Normal completed it ends on Hard, which is also kept when all three are
    /// completed.
    /// </summary>
    private static void InitializeComplexityDegree()
    {
        AllMissions[selectedMissionIndex].ComplexityDegree = ComplexityDegree.Easy;
        if (MissionHelper.IsMissionCompleted(AllMissions[selectedMissionIndex].Key, AllMissions[selectedMissionIndex].ComplexityDegree))
        {
            AllMissions[selectedMissionIndex].ComplexityDegree = ComplexityDegree.Normal;
            if (MissionHelper.IsMissionCompleted(AllMissions[selectedMissionIndex].Key, AllMissions[selectedMissionIndex].ComplexityDegree))
            {
                AllMissions[selectedMissionIndex].ComplexityDegree = ComplexityDegree.Hard;
            }
        }
    }

    private static void OnPlayClick(object[] parameters)
    {
        PilotChanged = false;
        // The selected description object, with its stored ComplexityDegree, is handed to
        // PlayerFactory.
        PlayerFactory.Instance.LoadTraining(AllMissions[selectedMissionIndex]);
    }

    /// <summary>
    /// First selects the first mission not completed on Easy, or the last one when all are, and
    /// sets its difficulty. Then, if PlayerFactory still holds a mission description and
    /// PilotChanged is false, the matching entry is selected instead, keeping whatever difficulty
    /// that entry already stores.
    /// </summary>
    private static void SelectLastAvailableMission()
    {
        for (var i = 0; i < AllMissions.Count; i++)
        {
            selectedMissionIndex = i;
            if (!MissionHelper.IsMissionCompleted(AllMissions[i].Key, ComplexityDegree.Easy))
            {
                break;
            }
        }
        InitializeComplexityDegree();
        if (PlayerFactory.Instance.MissionDescription != null && !PilotChanged)
        {
            for (var i = 0; i < AllMissions.Count; i++)
            {
                // The loop does not stop at a match, so with duplicate keys the last match wins.
                if (AllMissions[i].Key == PlayerFactory.Instance.MissionDescription.Key)
                {
                    selectedMissionIndex = i;
                }
            }
        }
    }

    /// <summary>
    /// Set on construction and in Awake; cleared once DrawIcons has repositioned the slider.
    /// </summary>
    private static bool justAwaked;
    /// <summary>
    /// Index into AllMissions that every draw, click and key handler reads or changes.
    /// </summary>
    private static int selectedMissionIndex;

    /// <summary>
    /// Keyboard control for non-mobile platforms: Left and Right move either the mission or the
    /// difficulty, Up switches to difficulty mode, Down switches back to mission mode, and Enter
    /// plays. A shared cooldown accepts at most one key per 0.25 seconds.
    /// </summary>
    private static class MenuKeyboard
    {
        /// <summary>
        /// Cooldown in seconds after any accepted key, so a held key repeats at this rate.
        /// </summary>
        private const float TimeBeetweenPressingKeys = 0.25f;
        private static float timeLeftToPressKey;
        /// <summary>
        /// True while Left and Right move between missions; false while they change the difficulty.
        /// </summary>
        private static bool choosingMissionNotComplexity;

        public static void Awake()
        {
            choosingMissionNotComplexity = true;
        }

        public static void OnGui()
        {
        }

        public static void Update()
        {
            // Any accepted key starts the cooldown, so a later key in this order is handled only
            // in frames where no earlier one was accepted. For example, Enter held together with
            // Left is ignored while Left keeps being accepted.
            CheckLeftRightKeys();
            CheckUpDownKeys();
            CheckEnterKey();
            // Runs after the checks, so a key accepted this frame has its cooldown reduced by this
            // frame's deltaTime right away.
            UpdateTimeToPressKey();
        }

        private static void CheckLeftRightKeys()
        {
            if (IsKeyPressed(KeyCode.LeftArrow))
            {
                LeftKeyPressed();
            }

            if (IsKeyPressed(KeyCode.RightArrow))
            {
                RightKeyPressed();
            }

            // In mission mode the strip is reset and realigned to the selected icon every frame.
            if (choosingMissionNotComplexity)
            {
                InitializeSlider();
            }
        }

        /// <summary>
        /// Changing mission by keyboard keeps the target mission's stored difficulty, whereas
        /// OnMissionClick reinitializes it.
        /// </summary>
        private static void LeftKeyPressed()
        {
            if (choosingMissionNotComplexity)
            {
                // At the first mission, Left wraps to the last one only if that mission is
                // unlocked on Easy.
                if (selectedMissionIndex != 0)
                {
                    selectedMissionIndex--;
                }
                else if (MissionHelper.CanPlayMission(
                    AllMissions[AllMissions.Count - 1].Key, ComplexityDegree.Easy))
                {
                    selectedMissionIndex = AllMissions.Count - 1;
                }
            }
            else
            {
                // Normal is tested before Hard, so one press drops Hard by only one level; Easy
                // stays Easy.
                if (AllMissions[selectedMissionIndex].ComplexityDegree == ComplexityDegree.Normal)
                {
                    AllMissions[selectedMissionIndex].ComplexityDegree = ComplexityDegree.Easy;
                }

                if (AllMissions[selectedMissionIndex].ComplexityDegree == ComplexityDegree.Hard)
                {
                    AllMissions[selectedMissionIndex].ComplexityDegree = ComplexityDegree.Normal;
                }
            }
        }

        private static void RightKeyPressed()
        {
            if (choosingMissionNotComplexity)
            {
                // Right moves forward only onto a mission unlocked on Easy, and from the last
                // mission it always wraps to the first.
                if (selectedMissionIndex != AllMissions.Count - 1)
                {
                    if (MissionHelper.CanPlayMission(AllMissions[selectedMissionIndex+1].Key, ComplexityDegree.Easy))
                    {
                        selectedMissionIndex++;
                    }
                }
                else
                {
                    selectedMissionIndex = 0;
                }
            }
            else
            {
                // Normal-to-Hard is tested before Easy-to-Normal, so one press raises the
                // difficulty by one level; each step needs the higher level to be playable.
                if (AllMissions[selectedMissionIndex].ComplexityDegree == ComplexityDegree.Normal &&
                    MissionHelper.CanPlayMission(AllMissions[selectedMissionIndex].Key, ComplexityDegree.Hard))
                {
                    AllMissions[selectedMissionIndex].ComplexityDegree = ComplexityDegree.Hard;
                }

                if (AllMissions[selectedMissionIndex].ComplexityDegree == ComplexityDegree.Easy &&
                    MissionHelper.CanPlayMission(AllMissions[selectedMissionIndex].Key, ComplexityDegree.Normal))
                {
                    AllMissions[selectedMissionIndex].ComplexityDegree = ComplexityDegree.Normal;
                }
            }
        }

        private static void CheckUpDownKeys()
        {
            if (IsKeyPressed(KeyCode.UpArrow))
            {
                choosingMissionNotComplexity = false;
            }

            if (IsKeyPressed(KeyCode.DownArrow))
            {
                choosingMissionNotComplexity = true;
            }
        }

        private static void CheckEnterKey()
        {
            if (IsKeyPressed(KeyCode.Return) || IsKeyPressed(KeyCode.KeypadEnter))
            {
                // Calls the same handler as the Play button.
                OnPlayClick(null);
            }
        }

        private static void UpdateTimeToPressKey()
        {
            if (timeLeftToPressKey > 0f)
            {
                // Counts down by frame time and clamps at zero.
                timeLeftToPressKey -= Time.deltaTime;

                if (timeLeftToPressKey < 0f)
                {
                    timeLeftToPressKey = 0f;
                }
            }
        }
        
        private static bool IsKeyPressed(KeyCode keyCode)
        {
            // Input.GetKey is true on every frame the key is held; acceptance is also blocked
            // while an alert is active.
            var isPressed = CanPressKey && Input.GetKey(keyCode);
            if (isPressed)
            {
                timeLeftToPressKey = TimeBeetweenPressingKeys;
            }

            return isPressed;
        }

        private static bool CanPressKey
        {
            get
            {
                return timeLeftToPressKey <= 0f && !AlertHelper.IsActive;
            }
        }
    }
}
