/*
 * Draws the map-selection screen for a new server. On each GUI pass it shows a back button, a
 * title, a small window with the name, picture and description of Options.SelectedLevel, three
 * clickable map icons and a Create button. An icon click writes the chosen level into Options, and
 * the next pass redraws everything from that value. Create runs the same availability and money
 * checks as the new-server options screen before it hands off to GuiMenuCommon.CreateNewServer.
 */
using System;
using UnityEngine;
using Assets.Scripts.Device;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Utils;
using Click = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Click;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;

/// <summary>
/// Implements menu for selection of map for new server
/// </summary>
public static class GuiMenuMap
{
    private const int AdditionalParametersHeight = 90;

    private const int BoxLeft = 329;                // on a menu
    private const int BoxTop = 57;                  // on a menu

    public static void Awake()
    {
    }

    /// <summary>
    /// Shared by the top button drawn in OnGui, so that button and any outside caller both return
    /// through the common back handler.
    /// </summary>
    public static void Back()
    {
        Click.OnBackClick();
    }

    /// <summary>
    /// Keeps no state of its own. Every label, picture and highlight is recomputed from
    /// Options.SelectedLevel on each call, so a selection made by an icon shows up on the following
    /// pass.
    /// </summary>
    public static void OnGui()
    {
        // Back button
        string backString = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Back);
        Draw.DrawMainTopButton(backString, Back);

        // Server name + options text
        string LocalOrOnline = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.NewServer);
        string NewServerOptionsString = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.SelectMap);
        Draw.DrawTitle(LocalOrOnline, NewServerOptionsString);

        // main box
        string mapName = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Map).ToUpper() + ": " + LevelHelper.GetFullNameOfMap(Options.SelectedLevel);
        // The caption is the localized word for map in upper case, then ": " and the full map name
        // from LevelHelper.
        Draw.DrawMainWindowSmall(mapName, false);
        Draw.DrawMapAtWindowSmall(LevelHelper.GetSmallTextureOfMap(Options.SelectedLevel));
        string mapDescription = LevelHelper.GetDescriptionOfMap(Options.SelectedLevel);
        Draw.DrawDescriptionAtWindowSmall(mapDescription);

        // map icons
        DrawIcons();

        // right button: Create
        bool isCreationAvailable = GuiMenuMultiplayer.IsShowingLocalButNotOnlineGames || NetworkManager.CanCreateOnlineGame;
        string createString = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Create);
        // The button is enabled for local servers in every case and for online servers only when
        // NetworkManager.CanCreateOnlineGame is true. OnCreateClick checks the same condition
        // again when the button is pressed.
        Draw.DrawRightButtonOnMainWindowSmall(OnCreateClick, null, createString, isCreationAvailable);
    }

    public static void Update()
    {
    }

    #region Private Methods

    // drawing

    /// <summary>
    /// Draw icons of maps.
    /// </summary>
    private static void DrawIcons()
    {
        // Each icon takes a slot index 0, 1 or 2 out of 3 and is highlighted when it matches the
        // current selection. It also gets a one-element argument array holding its level, which
        // OnSelectMap unpacks on click.
        Level mapLevel = Level.MexicanGulf;
        Draw.DrawIcon(LevelHelper.GetSmallTextureOfMap(mapLevel), LevelHelper.GetShortNameOfMap(mapLevel),
            OnSelectMap, new object[] { mapLevel }, 0, 3, Options.SelectedLevel == mapLevel);

        mapLevel = Level.GreatIndustry;
        Draw.DrawIcon(LevelHelper.GetSmallTextureOfMap(mapLevel), LevelHelper.GetShortNameOfMap(mapLevel),
            OnSelectMap, new object[] { mapLevel }, 1, 3, Options.SelectedLevel == mapLevel);

        mapLevel = Level.AirField;
        Draw.DrawIcon(LevelHelper.GetSmallTextureOfMap(mapLevel), LevelHelper.GetShortNameOfMap(mapLevel),
            OnSelectMap, new object[] { mapLevel }, 2, 3, Options.SelectedLevel == mapLevel);
    }

    #endregion

    /// <summary>
    /// If creation is allowed, the stake is checked against the pilot's money before a server is
    /// made. If creation is not allowed, the player is sent to the main menu dialog.
    /// </summary>
    private static void OnCreateClick(object[] objects)
    {
        if (GuiMenuMultiplayer.IsShowingLocalButNotOnlineGames || (!GuiMenuMultiplayer.IsShowingLocalButNotOnlineGames && NetworkManager.CanCreateOnlineGame))
        {
            // For example, a stake of 5000 with 3000 in money raises the low-stake notice with
            // both amounts formatted, and no server is created on that click.
            if (Options.RoundStake > Profile.Pilot.Money)
            {
                AlertHelper.AddNotification(
                    string.Format(
                        Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LowStake),
                        MoneyHelper.GetFormattedMoneyString(Options.RoundStake, true),
                        MoneyHelper.GetFormattedMoneyString(Profile.Pilot.Money, true)),
                    true, 7.0f);
            }
            else
                Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.CreateNewServer(GuiMenuMultiplayer.IsShowingLocalButNotOnlineGames);
        }
        else
            Click.OnNextDialogClick(GameDialog.MainMenu);
    }

    /// <summary>
    /// Select map. Map will be highlighted
    /// </summary>
    /// <param name="parameters">Level in parameters[0]. Level.MexicanGulf, Level.GreatIndustry or Level.AirField</param>
    private static void OnSelectMap(object[] parameters)
    {
        // Unboxes the Level that DrawIcons packed as the first callback argument.
        Options.selectedLevel = (Level)parameters[0];
    }
}
