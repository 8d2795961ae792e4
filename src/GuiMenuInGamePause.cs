/*
 * Routes the in-game pause screen to one of several sub-dialogs, chosen by one shared static
 * value. Initialize first makes that value agree with the current game mode through CheckDialog,
 * then runs entry setup for the chat and round-result dialogs. OnGui draws the common frame and
 * hands drawing to the chosen dialog, and Update hands per-frame work on in the same way. Click
 * handlers either switch the value and call Initialize again, or leave the pause screen by saving
 * the profile and going to a menu, restarting, or hiding the dialog. Any value outside the seven
 * listed cases makes all three dispatchers throw.
 */
using System;
using GuiMenuCommon = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;


public static class GuiMenuInGamePause
{
    #region Fields

    /// <summary>
    /// Starts on multiplayer statistics; CheckDialog replaces this with single-player options when
    /// a training other than free-fly is loaded.
    /// </summary>
    private static GuiMenuInGamePauseDialog dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;

    #endregion

    #region Properties

    /// <summary>
    /// The setter stores the value without checking it or running setup, so call Initialize
    /// afterwards to let CheckDialog correct a value that does not fit the mode and to give chat or
    /// round result its Awake call.
    /// </summary>
    public static GuiMenuInGamePauseDialog Dialog
    {
        get
        {
            return dialog;
        }
        set
        {
            dialog = value;
        }
    }

    #endregion

    #region Methods

    #region Initialize

    public static void Initialize()
    {
        // Runs before the switch so the setup below matches the dialog that will really be drawn;
        // for example, a stored chat value during a training becomes SingleplayerOptions, and chat
        // Awake is then skipped.
        CheckDialog();

        switch (dialog)
        {
            case GuiMenuInGamePauseDialog.SingleplayerOptions:
                break;

            case GuiMenuInGamePauseDialog.SingleplayerComplete:
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseStatistics:
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseOptions:
                break;

            // Only chat and round result need setup on entry; the empty cases are listed so that
            // only an unlisted value reaches the throw.
            case GuiMenuInGamePauseDialog.MultiplayerPauseChat:
                GuiMenuInGameMultiplayerChat.Awake();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult:
                GuiMenuInGameMultiplayerRoundResult.Awake();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound:
                break;

            // A new enum member must be added here and in the OnGui and Update switches, or every
            // one of them throws for it.
            default:
                throw new ArgumentException(dialog + " not implemented");
        }
    }

    #endregion Initialize

    #region OnGui

    public static void OnGui()
    {
        // The shared border, navigation line and stripes are drawn first so the dialog's own
        // content paints over them.
        GuiMenuCommon.Draw.DrawBorderLine(true);
        GuiMenuCommon.Draw.DrawNavigationLine();
        GuiMenuCommon.Draw.DrawZebra();

        switch (dialog)
        {
            case GuiMenuInGamePauseDialog.SingleplayerOptions:
                GuiMenuInGameSingleplayerOptions.OnGui();
                break;

            case GuiMenuInGamePauseDialog.SingleplayerComplete:
                GuiMenuInGameSingleplayerComplete.OnGui();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseStatistics:
                GuiMenuInGameMultiplayerStatistics.OnGui();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseOptions:
                GuiMenuInGameMultiplayerOptions.OnGui();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseChat:
                GuiMenuInGameMultiplayerChat.OnGui();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult:
                GuiMenuInGameMultiplayerRoundResult.OnGui();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound:
                GuiMenuInGameMultiplayerWaitForRound.OnGui();
                break;

            default:
                throw new ArgumentException(dialog + " not implemented");
        }
    }

    #endregion OnGui

    #region SinglePlayer Events

    /// <summary>
    /// The profile is written to PlayerPrefs before the switch to the menu, so progress made during
    /// play is stored first; the multiplayer handler does the same.
    /// </summary>
    public static void OnSingleplayerMainMenuClick()
    {
        Profile.SynchronizeWithPlayerPrefsImmediately();
        PlayerFactory.Instance.GoToMenu();
    }

    public static void OnSingleplayerMissionsClick()
    {
        Profile.SynchronizeWithPlayerPrefsImmediately();
        PlayerFactory.Instance.GoToMenu(GameDialog.ChooseMission);
    }

    public static void OnSingleplayerOptionsClick()
    {
        dialog = GuiMenuInGamePauseDialog.SingleplayerOptions;
        Initialize();
    }

    /// <summary>
    /// Reloads the current mission from its own description; unlike the menu exits, this does not
    /// sync the profile first.
    /// </summary>
    public static void OnSingleplayerRestartClick()
    {
        PlayerFactory.Instance.LoadTraining(PlayerFactory.Instance.MissionDescription);
    }

    public static void OnSingleplayerResumeClick()
    {
        GameContent.Instance.HidePausedDialog();
    }

    #endregion SinglePlayer Events

    #region  Multyplayer Events

    public static void OnMultiplayerChatClick()
    {
        dialog = GuiMenuInGamePauseDialog.MultiplayerPauseChat;
        Initialize();
    }

    public static void OnMultiplayerMainMenuClick()
    {
        Profile.SynchronizeWithPlayerPrefsImmediately();
        PlayerFactory.Instance.GoToMenu();
    }

    public static void OnMultiplayerOptionsClick()
    {
        dialog = GuiMenuInGamePauseDialog.MultiplayerPauseOptions;
        Initialize();
    }

    public static void OnMultiplayerResumeClick()
    {
        GameContent.Instance.HidePausedDialog();
    }

    public static void OnMultiplayerStatisticsClick()
    {
        dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;
        Initialize();
    }

    #endregion  Multiplayer Events

    #region Update

    /// <summary>
    /// Called every frame; unlike Initialize it does not run CheckDialog, so it acts on whatever
    /// value the setter last stored.
    /// </summary>
    public static void Update()
    {
        switch (dialog)
        {
            case GuiMenuInGamePauseDialog.SingleplayerOptions:
                GuiMenuInGameSingleplayerOptions.Update();
                break;

            case GuiMenuInGamePauseDialog.SingleplayerComplete:
                GuiMenuInGameSingleplayerComplete.Update();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseStatistics:
                GuiMenuInGameMultiplayerStatistics.Update();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseOptions:
                GuiMenuInGameMultiplayerOptions.Update();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseChat:
                GuiMenuInGameMultiplayerChat.Update();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult:
                GuiMenuInGameMultiplayerRoundResult.Update();
                break;

            case GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound:
                GuiMenuInGameMultiplayerWaitForRound.Update();
                break;

            default:
                throw new ArgumentException(dialog + " not implemented");
        }
    }

    #endregion Update

    #endregion Methods

    #region Function

    /// <summary>
    /// In a loaded training that is not the free-fly mission, only the two single-player dialogs
    /// are allowed and any other value becomes SingleplayerOptions. In every other case, free-fly
    /// training included, a single-player value becomes MultiplayerPauseStatistics and multiplayer
    /// values are kept.
    /// </summary>
    private static void CheckDialog()
    {
        if (PlayerFactory.IsTrainingLoaded && !PlayerFactory.IsTrainingFreeFlyMission)
        {
            if (!IsDialogForSinglePlayer())
            {
                dialog = GuiMenuInGamePauseDialog.SingleplayerOptions;
            }
            return;
        }

        if (IsDialogForSinglePlayer())
        {
            dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;
        }
    }

    /// <summary>
    /// Only options and complete count as single-player; every other member is treated as
    /// multiplayer by CheckDialog.
    /// </summary>
    private static bool IsDialogForSinglePlayer()
    {
        return (dialog == GuiMenuInGamePauseDialog.SingleplayerOptions) || (dialog == GuiMenuInGamePauseDialog.SingleplayerComplete);
    }

    #endregion
}
