/*
 * Shows the live rating table of the current multiplayer match in a vertical scroll area, with the
 * pause-menu icon row and the statistics icon marked. The rows come from
 * PlayersRating.GetRatingTable, and nothing is drawn when either the rating object or its table is
 * null. Each row is looked up in PlayerFactory by its key for the rank, name and colour, while
 * hits and deaths come from the rating record. As on the options screen, training free-fly
 * missions leave out the chat icon.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;
using Irrelevant.Assets.Scripts.World.Players;

public static class GuiMenuInGameMultiplayerStatistics
{
  /// <summary>
  /// Shared by Update and DrawListOfPlayers, so the scroll position persists between frames.
  /// </summary>
  private static readonly GuiMenuSlider slider = new GuiMenuSlider();

  public static void OnGui()
  {
    DrawListOfPlayers();
    DrawIcons();
  }

  public static void Update()
  {
    slider.Update();
  }

  private static void DrawIcons()
  {
    int position = 0;
    // Must match the icons drawn below: 4 without chat, 5 with it.
    int iconsNumber = PlayerFactory.IsTrainingFreeFlyMission ? 4 : 5;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"],
      LocalizationManager.ToLocalizedString(LocalizationKey.Resume).ToUpper(), GuiMenuInGamePause.OnMultiplayerResumeClick, position, iconsNumber);
    position++;

    if (!PlayerFactory.IsTrainingFreeFlyMission)
    {
      Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconChat"],
        LocalizationManager.ToLocalizedString(LocalizationKey.Chat).ToUpper(), GuiMenuInGamePause.OnMultiplayerChatClick, position, iconsNumber);
      position++;
    }

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconOptions"],
      LocalizationManager.ToLocalizedString(LocalizationKey.Options).ToUpper(), GuiMenuInGamePause.OnMultiplayerOptionsClick, position, iconsNumber);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconStatistics"],
      LocalizationManager.ToLocalizedString(LocalizationKey.Statistics).ToUpper(), GuiMenuInGamePause.OnMultiplayerStatisticsClick, position, iconsNumber, true);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"],
      LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), GuiMenuInGamePause.OnMultiplayerMainMenuClick, position, iconsNumber);
  }

  private static void DrawListOfPlayers()
  {
    if (GameContent.Instance.PlayersRating != null)
    {
      Team team;
      List<KeyValuePair<int, RatingRecord>> sortedRatings = GameContent.Instance.PlayersRating.GetRatingTable(out team);
      if (sortedRatings != null)
      {
        int height = 10;

        // Content height is rows times the small row height, minus 10. The view fits six rows, so
        // with 8 rows the list scrolls by two rows.
        int innerHeight = Consts.StatisticsItemSmallHeight * sortedRatings.Count - height;
        int width = 730;

        int left = Consts.MainWindowSmallLeft;
        int top = 56;
        int viewHeight = Consts.StatisticsItemSmallHeight * 6 - height;

        // The scroll area starts 15 below top, at 71.
        int scrollTop = top + 15;
        int scrollLeftNotScaleFrom = top;
        slider.BeginSlider(left, scrollTop, width, viewHeight, Consts.MainWindowSmallLeftNotScaleFrom, scrollLeftNotScaleFrom, 0, 0, width, innerHeight,
          GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);
        DrawListOnSlider(sortedRatings);
        slider.EndSlider();

        slider.DrawVerticalScrollBar(left + width, scrollTop, viewHeight, Consts.MainWindowSmallLeftNotScaleFrom, scrollLeftNotScaleFrom);
      }
    }
  }

  private static void DrawListOnSlider(List<KeyValuePair<int, RatingRecord>> ratings)
  {
    int position = 0;
    int top = 0;
    foreach (KeyValuePair<int, RatingRecord> keyValuePair in ratings)
    {
      // Rows whose helicopter has left are skipped without using a position, so the numbering
      // stays consecutive.
      Helicopter helicopter = PlayerFactory.GetHelicopter(keyValuePair.Key);
      if (helicopter != null)
      {
        RatingRecord ratingRecord = keyValuePair.Value;

        bool forMineProfile = PlayerFactory.IsMineHelicopter(helicopter.UserId);
        // The local player's row is highlighted, but always in the small form. Money and
        // experience are passed as 0, so only hits and deaths carry values. UserId -1 is drawn
        // near-white.
        Draw.DrawStatisticsItem(forMineProfile, false, top, (position + 1).ToString(), helicopter.Rank, helicopter.UserName,
          helicopter.UserId == -1 ? ColorHelper.AlmostWhiteColor : Irrelevant.Assets.Scripts.GUI.GuiColorManager.GetColorById(helicopter.UserId), 0, 0,
          ratingRecord.HitCount, ratingRecord.DeathCount);

        // Every row here has the small height, which matches the innerHeight computed by the
        // caller.
        top += Consts.StatisticsItemSmallHeight;
        position++;
      }
    }
  }
}
