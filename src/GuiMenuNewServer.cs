/*
 * Draws the options screen for a new server and writes each choice straight into the shared
 * Options. The choices are server name, password, player count, game type, game time, stake and
 * map. Awake must run before OnGui, because it pulls the stake down to what the pilot can afford,
 * or leaves the screen when even the minimum stake is out of reach. OnGui draws the input box, the
 * map icons and the Create button in turn. The stake slider uses a square-root curve between the
 * linear stake range and the slider position, and every stake change is checked against
 * Profile.Pilot.Money.
 */
using System;
using System.Linq;
using UnityEngine;
using Assets.Scripts.Device;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Utils;
using Click = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Click;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;

/// <summary>
/// Implements menu for creation of new UDP server
/// </summary>
public static class GuiMenuNewServer
{
    /// <summary>
    /// Values for FunctionOfLinearValue: 
    /// FunctionOfLinearValue(linearValue) = Pow(linearValue, power)
    /// where linedValue is beetwen 0f and 1f
    /// </summary>
    #region Curve settings
    private const float minimalStake = 1000f;
    /// <summary>
    /// Together with minimalStake, this sets the range the stake slider covers. A linear value of 0
    /// maps to 1000 and a value of 1 maps to 10000.
    /// </summary>
    private const float maximalStake = 10000f;
    #endregion
    /// <summary>
    /// A single shared instance. DrawBox opens it with BeginSlider before the four DrawSlider calls
    /// and closes it with EndSlider after them.
    /// </summary>
    private static readonly GuiMenuSlider slider = new GuiMenuSlider();

    private const int BoxLeft = 319;                // on a menu
    private const int BoxTop = 53;                  // on a menu
    private const int MaxServerNameLength = 15;

    /// <summary>
    /// Set by Awake when the pilot cannot afford even minimalStake. While it is true, DrawBox
    /// stores slider stakes without the money check.
    /// </summary>
    private static bool notEnoughMoneyToMinStake = false;
    /// <summary>
    /// The two focus flags are kept exclusive: DrawBox clears each one whenever the other field
    /// reports focus.
    /// </summary>
    private static bool passwordIsUnderFocus;               // true if password text field is used now, false otherwise
    private static bool serverNameIsUnderFocus;             // true if server name text field is used now, false otherwise

    /// <summary>
    /// Only acts when the saved stake exceeds the pilot's money. When the stake already fits,
    /// notEnoughMoneyToMinStake keeps its earlier value.
    /// </summary>
    public static void Awake()
    {
        if (Options.RoundStake > Profile.Pilot.Money)
        {
            // With money below 1000, the stake is forced to the 1000 minimum, the notice shows
            // that amount against the money, and the screen backs out.
            if (minimalStake > Profile.Pilot.Money)
            {
                Options.RoundStake = (int)minimalStake;
                AlertHelper.AddNotification(
                    string.Format(
                        Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LowStake),
                        MoneyHelper.GetFormattedMoneyString(Options.RoundStake, true),
                        MoneyHelper.GetFormattedMoneyString(Profile.Pilot.Money, true)),
                    true, 7.0f);
                Click.OnBackClick();
                notEnoughMoneyToMinStake = true;
            }
            else
            {
                // For example, with a stake of 8000 and money of 4500, the stake becomes 4500.
                Options.RoundStake = Profile.Pilot.Money;
                notEnoughMoneyToMinStake = false;
            }
        }
    }

    /// <summary>
    /// Maps each game type to its localized label. Any other value yields an empty string, so the
    /// slider caption stays blank.
    /// </summary>
    public static string GetGameTypeString(GameType gameType)
    {
        switch (gameType)
        {
            case GameType.DeathMatch:
                return Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.DeathMatch);

            case GameType.TeamGame:
                return Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.TeamGame);

            case GameType.Victim:
                return Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.VictimGame);

            default:
                return string.Empty;
        }
    }

    public static void Back()
    {
        Click.OnBackClick();
    }

    /// <summary>
    /// The order matters: DrawBox fills in the default server name and updates Options, and then
    /// the icons and the Create button read the updated values.
    /// </summary>
    public static void OnGui()
    {
        // Back button
        string backString = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Back);
        Draw.DrawMainTopButton(backString, Back);

        // Server name + options text
        string LocalOrOnline = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.NewServer);
        string NewServerOptionsString = "<" + Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.SetOptions).ToLower() + ">";
        Draw.DrawTitle(LocalOrOnline, NewServerOptionsString);

        // draw box with sliders
        DrawBox();

        // map icons
        DrawIcons();

        // draw right bottom button: Create
        DrawLeftButtonsBottom();

    }

    public static void Update()
    {
    }

    #region Private Methods

    // drawing

    /// <summary>
    /// Draw text fields and sliders to set value using sliders.
    /// </summary>
    private static void DrawBox()
    {
        // While a notification is active, the whole box is skipped, including all text fields and
        // sliders, so nothing in Options changes during that pass.
        if (!AlertHelper.IsActive)
        {
            // The name is refilled only when it is empty and its field is not focused, so the
            // player can clear the field while typing.
            if (string.IsNullOrEmpty(Options.NewServerName) && !serverNameIsUnderFocus)
            {
                Options.NewServerName = Profile.Pilot.Name + "'s game";
            }

            Draw.DrawMainWindowSmall(null);

            string textInServerNameField = Options.NewServerName;
            // DrawBigInput edits the text through the ref argument and returns the new focus
            // state. The edited name is copied back to Options on the next line.
            serverNameIsUnderFocus = GuiMenuCommon.Draw.DrawBigInput(8, Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.ServerName), ref textInServerNameField, serverNameIsUnderFocus, true, null);
            Options.NewServerName = textInServerNameField;
            if (serverNameIsUnderFocus)
            {
                passwordIsUnderFocus = false;
            }

            // region Password
            string textInPasswordField = Options.Password;
            string watermarkText = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.EnterPasswordIfYouNeed);
            // Unlike the name field, which always passes true, this call passes
            // Options.UsePassword in the same argument position and adds the watermark text.
            passwordIsUnderFocus = GuiMenuCommon.Draw.DrawBigInput(99, Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Password), ref textInPasswordField, passwordIsUnderFocus, Options.UsePassword, watermarkText);

            // delete prohibited uses
            textInPasswordField = textInPasswordField.Replace("TY", "Ty").Replace("\n", string.Empty).Replace("\r", string.Empty).Replace(" ", string.Empty);

            // The stored password has already had line breaks and spaces removed and each "TY"
            // replaced by "Ty".
            Options.Password = textInPasswordField;
            if (passwordIsUnderFocus)
            {
                serverNameIsUnderFocus = false;
            }

            // region sliders
            slider.BeginSlider(120, 263, GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"].width, 500, Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowLeftNotScaleFrom, Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowTopNotScaleFrom,
                0, 0, GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"].width, 500);

            // 2 -  player on server (from 2 to 8) - red (count of people)
            int up = 0;
            // The slider shows MaxPlayersWithoutServer plus one, within 2 to 8. For example,
            // dragging to 4.6 rounds to 5, which stores 4.
            float valueOfPlayersSlider = (Options.MaxPlayersWithoutServer + 1);
            Draw.DrawSlider(20, up, Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Players), (Options.MaxPlayersWithoutServer + 1).ToString(),
                ref valueOfPlayersSlider, 2f, 8f, false);
            if (Options.MaxPlayersWithoutServer + 1 != Mathf.RoundToInt(valueOfPlayersSlider))
            {
                Options.MaxPlayersWithoutServer = Mathf.RoundToInt(valueOfPlayersSlider) - 1;
            }

            // game type (DeathMatch, TeamGame or Victim)
            float gameType = (Options.GameType == GameType.DeathMatch ? 0 : (Options.GameType == GameType.TeamGame ? 1 : 2));
            // The game type is placed on a 0 to 2 slider as 0, 1 or 2.
            string gameTypeString = GetGameTypeString(Options.GameType);
            Draw.DrawSlider(373, up, Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.GameType), gameTypeString,
                ref gameType, 0f, 2f, false);
            // Values up to 0.5 give DeathMatch, values above 0.5 and below 1.5 give TeamGame, and
            // values from 1.5 give Victim. For example, 1.2 gives TeamGame.
            Options.GameType = (gameType > 0.5f ? (gameType < 1.5f ? GameType.TeamGame : GameType.Victim) : GameType.DeathMatch);

            // Moves the time and stake sliders to a second row, 102 units below the first. The
            // left and right columns sit at 20 and 373.
            up += 102;

            // 4 - time (from 3 minutes to 30 minutes)
            float mapTime = Options.GameTime;
            // Splits the seconds into a minutes:seconds caption. For example, 185 becomes "3:05".
            int minutes = (int)(mapTime / 60f);
            int seconds = (int)mapTime - minutes * 60;
            string mapTimeString = minutes + ":" + seconds.ToString("D2");
            Draw.DrawSlider(20, up, Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Time), mapTimeString,
                ref mapTime, 180f, 1800f, false);
            // Truncates the time to whole half-minutes within the 180 to 1800 range. For example,
            // 200 is stored as 180.
            Options.GameTime = (int)(mapTime / 30) * 30;

            // 5 - stake game (from 1000 to 10000)
            float mapStake = 0.5f;
            // Maps the stake to its linear position in the range, then takes the square root
            // (power 0.5) to get the slider position. For example, 3250 gives 0.25, then 0.5.
            float stakePowerSlider = (Options.RoundStake - minimalStake) / (maximalStake - minimalStake);
            float stakeSlider = GetPoweredValueByLinearValue(stakePowerSlider, mapStake);
            string mapStakeString = "$" + MoneyHelper.GetFormattedMoneyString(Options.RoundStake, true);
            Draw.DrawSlider(373, up, Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Stake), mapStakeString,
                ref stakeSlider, 0f, 1f, false);
            // Squaring the slider position inverts the curve above. For example, a position of 0.5
            // gives 0.25, and 1000 + 9000 × 0.25 = 3250.
            float valueOfStake = minimalStake + (maximalStake - minimalStake) * GetLinearValueByPoweredValue(stakeSlider, mapStake);

            // Truncates the stake to a multiple of 100. For example, 3250 becomes 3200, so a stake
            // that starts off that grid is stored on it after the next pass.
            int valueOfStakeForChanging = ((int)valueOfStake / 100) * 100;
            // An unaffordable stake raises the low-stake notice and leaves Options.RoundStake
            // unchanged. The notice also makes the next passes skip the whole box while it is
            // active.
            if ((valueOfStakeForChanging > Profile.Pilot.Money) && !(notEnoughMoneyToMinStake))
            {
                AlertHelper.AddNotification(
                    string.Format(
                        Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.LowStake),
                        MoneyHelper.GetFormattedMoneyString(valueOfStakeForChanging, true),
                        MoneyHelper.GetFormattedMoneyString(Profile.Pilot.Money, true)),
                    true, 7.0f);
            }
            else
            {
                Options.RoundStake = valueOfStakeForChanging;
            }

            slider.EndSlider();
        }
    }

    /// <summary>
    /// Draw icons of maps.
    /// </summary>
    private static void DrawIcons()
    {
        // Each icon is drawn at full opacity when it is selected and at half opacity otherwise.
        // Its level travels in the argument array that OnSelectMap reads.
        Level mapLevel = Level.MexicanGulf;
        Draw.DrawIcon(LevelHelper.GetSmallTextureOfMap(mapLevel), LevelHelper.GetShortNameOfMap(mapLevel),
            OnSelectMap, new object[] { mapLevel }, 0, 3, Options.SelectedLevel == mapLevel, false, true, GetOpacityForIcon(mapLevel));

        mapLevel = Level.GreatIndustry;
        Draw.DrawIcon(LevelHelper.GetSmallTextureOfMap(mapLevel), LevelHelper.GetShortNameOfMap(mapLevel),
            OnSelectMap, new object[] { mapLevel }, 1, 3, Options.SelectedLevel == mapLevel, false, true, GetOpacityForIcon(mapLevel));

        mapLevel = Level.AirField;
        Draw.DrawIcon(LevelHelper.GetSmallTextureOfMap(mapLevel), LevelHelper.GetShortNameOfMap(mapLevel),
            OnSelectMap, new object[] { mapLevel }, 2, 3, Options.SelectedLevel == mapLevel, false, true, GetOpacityForIcon(mapLevel));
    }

    /// <summary>
    /// Uses the same availability rule as OnCreateClick: local servers are always allowed, and
    /// online servers only when NetworkManager allows creating them.
    /// </summary>
    private static void DrawLeftButtonsBottom()
    {
        // "Create" depends on client and server 
        bool isCreationAvailable = GuiMenuMultiplayer.IsShowingLocalButNotOnlineGames || NetworkManager.CanCreateOnlineGame;
        string createString = Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Create);
        Draw.DrawRightButtonOnMainWindowSmall(OnCreateClick, null, createString, isCreationAvailable);
    }

    /// <summary>
    /// Inverts GetPoweredValueByLinearValue for inputs in the 0 to 1 range. With the power 0.5 used
    /// here, it squares the value.
    /// </summary>
    private static float GetLinearValueByPoweredValue(float poweredValue, float power)
    {
        return Mathf.Pow(poweredValue, 1f / power);
    }

    /// <summary>
    /// Gives 1 for the selected map and 0.5 for the others.
    /// </summary>
    private static float GetOpacityForIcon(Level iconLevel)
    {
        return Options.SelectedLevel == iconLevel ? 1f : 0.5f;
    }

    /// <summary>
    /// Raises the linear value to the given power. With 0.5, a linear value of 0.25 gives a slider
    /// position of 0.5.
    /// </summary>
    private static float GetPoweredValueByLinearValue(float linearValue, float power)
    {
        return Mathf.Pow(linearValue, power);
    }

    /// <summary>
    /// Checks the stake again before creating the server, because the pilot's money may have
    /// changed since the slider last accepted a value.
    /// </summary>
    private static void OnCreateClick(object[] objects)
    {
        if (GuiMenuMultiplayer.IsShowingLocalButNotOnlineGames || (!GuiMenuMultiplayer.IsShowingLocalButNotOnlineGames && NetworkManager.CanCreateOnlineGame))
        {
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
        {
            Click.OnNextDialogClick(GameDialog.MainMenu);
        }
    }
    #endregion

    /// <summary>
    /// Select map. Map will be highlighted
    /// </summary>
    /// <param name="parameters">Level in parameters[0]. Level.MexicanGulf, Level.GreatIndustry or Level.AirField</param>
    private static void OnSelectMap(object[] parameters)
    {
        // Unboxes the Level that DrawIcons placed first in the callback arguments.
        Options.selectedLevel = (Level)parameters[0];
    }
}
