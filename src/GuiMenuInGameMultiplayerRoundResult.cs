/*
 * Shows the end-of-round screen: first any rewards earned, then a scrolling ranking of players
 * with Play Again and Main Menu icons. Initialize must run before drawing. It hides the chat
 * keyboard, saves the profile, stores the results, finds which entry belongs to the local
 * helicopter, and copies the pending rewards before clearing them. OnGui shows only the rewards
 * until the HideRewards callback runs, then switches to the results. Play Again either reloads the
 * training mission or joins a new network game.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;
using Irrelevant.Assets.Scripts.GuiMenu;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;
using Irrelevant.Assets.Scripts.World.Players;
using UnityEngine;

public static class GuiMenuInGameMultiplayerRoundResult
{
  private static bool needToShowRewards;

  private static readonly GuiMenuSlider slider = new GuiMenuSlider();

  /// <summary>
  /// -1 means no entry in the results belongs to the local helicopter, so no row gets the large
  /// highlighted form.
  /// </summary>
  private static int mineUserId = -1;

  private static List<RewardBase> rewards = new List<RewardBase>();

  private static Dictionary<int, RoundResult> roundResults = new Dictionary<int, RoundResult>();

  public static void Awake()
  {
  }

  public static void Initialize(Dictionary<int, RoundResult> result)
  {
    GuiMenuInGameMultiplayerChat.HideKeyboard();
    
    Profile.SynchronizeWithPlayerPrefsImmediately();

    roundResults = result;

    mineUserId = -1;

    // Results whose helicopter PlayerFactory no longer knows are skipped. If several entries were
    // local, the last one found would win.
    foreach (KeyValuePair<int, RoundResult> pair in result)
    {
      Helicopter helicopter = PlayerFactory.GetHelicopter(pair.Key);
      if (helicopter != null && helicopter.IsMine)
      {
        mineUserId = helicopter.UserId;
      }
    }

    // The copy is taken before ClearRewardsToShow, so clearing the source does not empty the list
    // being shown.
    rewards = new List<RewardBase>(RewardHelper.RewardsToShow);
    needToShowRewards = rewards.Count > 0;
    RewardHelper.ClearRewardsToShow();

    // Sets the map for the loading screen, so Play Again reloads the current map.
    GuiMenuLoadingLevel.LevelToLoad = GameContent.Instance.Map;
    GuiMenuLoadingLevel.Description = null;
  }

  public static void OnGui()
  {
    Draw.DrawBorderLine(true);
    Draw.DrawNavigationLine();
    Draw.DrawZebra();

    if (needToShowRewards)
    {
      Draw.DrawPresentReward(rewards, HideRewards, slider);
    }
    else
    {
      DrawRoundResults();
      DrawIcons();
    }
  }

  public static void Update()
  {
    slider.Update();
  }

  private static void DrawIcons()
  {
    int position = 0;
    int iconsNumber = 2;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"],
      LocalizationManager.ToLocalizedString(LocalizationKey.PlayAgain).ToUpper(), OnResumeClick, position, iconsNumber);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], 
      LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), OnMenuClick, position, iconsNumber);
  }

  private static void DrawResultListOnSlider()
  {
    int position = 0;
    int top = 0;

    foreach (KeyValuePair<int, RoundResult> pair in roundResults)
    {
      RoundResult roundResult = pair.Value;

      bool elementForMineUserId = pair.Key == mineUserId;
      Rank rankBeforeOneRound = roundResult.Rank;
      string substring = null;
      string boldSubstring = null;
      int height;

      if (elementForMineUserId)
      {
        // Position is the 1-based place in the dictionary's enumeration order, and it is used as
        // the displayed rank number.
        SetGoodGame(position + 1, roundResults.Count);
        
        // The local row shows the profile rank instead of the rank stored in the result.
        rankBeforeOneRound = Profile.Pilot.Rank;

        height = Consts.StatisticsItemBigHeight;

        substring = Draw.GetExperienceStringLeftPart();
        boldSubstring = Draw.GetExperienceStringRightPart();

        // When the rank changed this round, the experience text is replaced by the new-rank
        // notice.
        if (CommonGameObject.Instance.OldRank != CommonGameObject.Instance.NewRank)
        {
          substring = LocalizationManager.ToLocalizedString(LocalizationKey.NewRankAchieved) + ":";
          boldSubstring = RankHelper.GetRankString(CommonGameObject.Instance.NewRank);
        }
      }
      else
      {
        height = Consts.StatisticsItemSmallHeight;
      }

      Draw.DrawStatisticsItem(elementForMineUserId, elementForMineUserId, top, (position + 1).ToString(), rankBeforeOneRound,
        roundResult.UserName, roundResult.UserColor, roundResult.Money, (int)roundResult.Experience, roundResult.HitCount, roundResult.DeathCount,
        substring, boldSubstring);

      top += height;
      position++;
    }
  }

  private static void DrawRoundResults()
  {
    if (roundResults != null)
    {
      int height = 10;

      // Content height is one big row plus Count-1 small rows, minus 10. The view fits three small
      // rows plus one big row, so scrolling only starts with five or more results.
      int innerHeight = Consts.StatisticsItemSmallHeight * (roundResults.Count - 1) + Consts.StatisticsItemBigHeight - height;
      int width = 730;

      int left = Consts.MainWindowSmallLeft;
      int top = 56;
      int viewHeight = Consts.StatisticsItemSmallHeight * 3 + Consts.StatisticsItemBigHeight - height;

      int scrollTop = top - 15;
      int scrollLeftNotScaleFrom = top;
      slider.BeginSlider(left, scrollTop, width, viewHeight, Consts.MainWindowSmallLeftNotScaleFrom, scrollLeftNotScaleFrom, 0, 0, width, innerHeight,
        GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);

      DrawResultListOnSlider();

      slider.EndSlider();

      slider.DrawVerticalScrollBar(left + width, scrollTop, viewHeight, Consts.MainWindowSmallLeftNotScaleFrom, scrollLeftNotScaleFrom);
    }
  }

  private static void HideRewards()
  {
    needToShowRewards = false;
  }

  private static void OnMenuClick()
  {
    PlayerFactory.Instance.GoToMenu();
  }

  private static void OnResumeClick()
  {
    CommonGameObject.Instance.ActivateGui();

    // Game data from the finished round is cleared before the next mission or network game is
    // started.
    GameContent.ClearGameData();

    if (PlayerFactory.IsTrainingFreeFlyMission)
    {
      PlayerFactory.Instance.LoadTraining(PlayerFactory.Instance.MissionDescription);
    }
    else
    {
      NetworkManager.JoinGame(true, false);
    }
  }

  private static void SetGoodGame(int position, int numberOfPlayers)
  {
    // A good game needs at least 4 players and a place outside the last two. With 5 players,
    // places 1 to 3 count. It is called only for the local player's row.
    if (numberOfPlayers >= 4 && position <= numberOfPlayers - 2)
    {
      CommonGameObject.Instance.HasPlayedGoodGame = true;
    }
  }
}
