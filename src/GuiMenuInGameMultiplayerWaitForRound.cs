/*
 * Shown while the local player waits for the next round: a countdown line, a scrolling column of
 * tabs for choosing which helicopter the camera follows, and a single Main Menu icon. Initialize
 * sets the countdown, and Update lowers it each frame until it is at or below one second. The
 * selected helicopter is kept in a static field. The first draw with any helicopters present
 * selects the first one and points the camera at it, and clicking a tab later changes both.
 */
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;
using UnityEngine;

public static class GuiMenuInGameMultiplayerWaitForRound
{
  /// <summary>
  /// Initialize does not reset this field, so an earlier choice stays selected while that
  /// helicopter is still listed.
  /// </summary>
  private static Helicopter helicopterToView;

  private static float timeLeftToRoundFinish;


  private static readonly GuiMenuSlider slider = new GuiMenuSlider();

  public static void Initialize(float timeToRoundFinish)
  {
    timeLeftToRoundFinish = timeToRoundFinish;
  }

  public static void OnGui()
  {
    DrawTimerToWait();
    DrawListOfHelicoptersToChooseCamera();
    DrawIcons();
  }

  public static void Update()
  {
    slider.Update();

    if (timeLeftToRoundFinish > 1.0f)
    {
      timeLeftToRoundFinish -= Time.deltaTime;
    }
  }

  private static void DrawIcons()
  {
    int position = 0;
    int iconsNumber = 1;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"],
      LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), GuiMenuInGamePause.OnMultiplayerMainMenuClick, position, iconsNumber);
  }

  private static void DrawListOfHelicoptersToChooseCamera()
  {
    var allHelicopters = PlayerFactory.GetHelicoptersList(null, true);
    int helicoptersNumber = allHelicopters.Count;

    if (helicoptersNumber > 0)
    {
      // With no choice yet, the first listed helicopter is picked and the camera is switched to it
      // immediately.
      if (helicopterToView == null)
      {
        helicopterToView = allHelicopters[0];
        GameContent.SetCameraView(helicopterToView);
      }

      int tabWidth = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"].width;
      int tabHeight = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"].height;

      int betweenVerticalSpace = 5;

      int slotsNumber = 8;

      // Each row is two thirds of the tab texture height plus 5 spacing. The view fits 8 rows, and
      // the content is sized for the real count. For example, a 90-high texture gives 60+5 = 65
      // per row, so the view is 520 high.
      int fullHeightPerTab = tabHeight * 2 / 3 * slotsNumber + betweenVerticalSpace * slotsNumber;

      var modesBackHeight = tabHeight * 2 / 3 * helicoptersNumber + betweenVerticalSpace * helicoptersNumber;

      slider.BeginSlider(10, 80, tabWidth/3, fullHeightPerTab,
        0, 0, 0, 0, tabWidth / 3, modesBackHeight, GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);

      for (int i = 0; i < helicoptersNumber; i++)
      {
        DrawPlayerToView(i, betweenVerticalSpace);
      }

      slider.EndSlider();
    }
  }

  private static void DrawPlayerToView(int i, int vertSpace)
  {
    // The list is fetched again for each tab, so index i assumes it matches the list the caller
    // counted.
    var allHelicopters = PlayerFactory.GetHelicoptersList(null, true);
    Helicopter helicopter = allHelicopters[i];

    int tabHeight = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"].height * 2 / 3;

    int top = i * (tabHeight + vertSpace);

    // Selection is compared by UserId rather than by object reference.
    bool isViewing = helicopterToView.UserId == helicopter.UserId;
    Texture tabTexture = isViewing ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabDark"] : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabLight"];
    Rect drawTabRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, top, tabTexture.width/3, tabTexture.height * 2 / 3);

    // No button is registered while the slider is moving, so dragging the list does not select a
    // tab.
    if (!slider.IsMoving)
    {
      ButtonHelper.Button(drawTabRect, OnSelectCamera, new object[] { helicopter });
    }

    // Unselected tabs are drawn at half opacity. Opacity is then restored to 1 so that later
    // drawing is unaffected.
    if (!isViewing)
    {
      ColorHelper.SetOpacity(0.5f);
    }

    GUI.DrawTexture(drawTabRect, tabTexture);

    ColorHelper.SetOpacity(1);

    if (isViewing)
    {
      GUI.DrawTexture(drawTabRect, CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuTabBorder"]);
    }

    int labelWidth = 300;
    int labelHeight = 100;

    int descriptionTop = 8;

    string name = helicopter.UserName;
    drawTabRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 10, top + descriptionTop, labelWidth, labelHeight);
    GUIStyle nameLabelStyle = StyleHelper.LabelStyle;
    nameLabelStyle.normal.textColor = isViewing ? ColorHelper.AlmostWhiteColor : ColorHelper.LightBlueColor;
    LabelHelper.GuiLabel(drawTabRect, name, nameLabelStyle);
  }

  private static void DrawTimerToWait()
  {
    Rect rect0 = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, 0, 1, 960, 200);

    GUIStyle hintLabelStyle = StyleHelper.LabelStyle;
    hintLabelStyle.alignment = TextAnchor.UpperCenter;
    hintLabelStyle.normal.textColor = ColorHelper.LightBlueColor;

    // The (int) cast truncates the remaining seconds, so 4.9 shows as 4.
    string textHint = string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.WaitForNextRound), (int) timeLeftToRoundFinish);

    LabelHelper.GuiLabel(rect0, textHint, hintLabelStyle);
  }

  private static void OnSelectCamera(object[] objects)
  {
    // objects[0] is the helicopter captured in the argument array when the tab button was built.
    Helicopter heli = (Helicopter)objects[0];
    helicopterToView = heli;
    GameContent.SetCameraView(helicopterToView);
  }
}
