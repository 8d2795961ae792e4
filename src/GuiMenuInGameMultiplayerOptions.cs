/*
 * Draws the in-game multiplayer options screen: the shared options box inside a slider and the
 * pause-menu icon row, with the options icon marked. Update advances both the slider and
 * JoystickAxis each frame. In a training free-fly mission the chat icon is left out, so the row
 * has four icons and every icon after Resume moves one place left.
 */
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;

public static class GuiMenuInGameMultiplayerOptions
{
  /// <summary>
  /// One slider instance is shared by Update and DrawBox, so its scroll position persists between
  /// frames.
  /// </summary>
  private static readonly GuiMenuSlider slider = new GuiMenuSlider();

  public static void OnGui()
  {
    DrawBox();
    DrawIcons();
  }

  public static void Update()
  {
    slider.Update();

    JoystickAxis.Update();
  }

  private static void DrawBox()
  {
    Draw.DrawOptionsBox(slider);
  }

  private static void DrawIcons()
  {
    int position = 0;
    // The count must match the icons drawn below: 4 without chat, 5 with it. Otherwise the spacing
    // is uneven.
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
      LocalizationManager.ToLocalizedString(LocalizationKey.Options).ToUpper(), GuiMenuInGamePause.OnMultiplayerOptionsClick, position, iconsNumber, true);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconStatistics"], 
      LocalizationManager.ToLocalizedString(LocalizationKey.Statistics).ToUpper(), GuiMenuInGamePause.OnMultiplayerStatisticsClick, position, iconsNumber);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], 
      LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), GuiMenuInGamePause.OnMultiplayerMainMenuClick, position, iconsNumber);
  }
}
