/*
 * Draws and drives a statistics screen: a ranked list of pilot rows on the left, a horizontally
 * wrapping table of per-category values beside it, and the player's own row pinned underneath. A
 * click on a column caption starts a load through TopScoresManager. Until both the new table and
 * the own score have loaded, OnGui keeps drawing the previous table under a cover. Initialization
 * then swaps the new data in, slides the columns to the chosen group and scrolls the list to the
 * player's rank. Update plays slides and turns single-finger drags into horizontal or vertical
 * scrolling that snaps to whole cells when the finger lifts. Awake resets the static state and
 * starts the first load, so it comes before OnGui and Update.
 */
using System;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;
using OrderBy = Assets.Scripts.World.Players.PilotData.OrderBy;

namespace Assets.Scripts.GuiMenu {
  using Device = global::Device;
  public static class GuiMenuTopScores {
    // ReSharper disable InconsistentNaming

    private const int ColumnsToShow = 6;
    private const int LeftNotScaleFrom = 480;
    private const int MyScoreTop = 556;
    /// <summary>
    /// Width of one category column in layout units; leftOffset, the wrap length and the snap
    /// targets are all multiples of it.
    /// </summary>
    private const int ScoreCellFullWidth = 116;
    /// <summary>
    /// Height of one row in both the list and the table; topOffset snaps to multiples of it, and
    /// the pinned own-row group uses it as its height.
    /// </summary>
    private const int ScoreItemFullHeight = 42;
    private const int StatisticsTableRectHeight = 493;
    private const int StatisticsTableRectLeft = 239;
    private const int StatisticsTableRectWidth = 694;
    /// <summary>
    /// Seconds taken by the slide to a newly chosen category group; SlideToCategory counts it down
    /// with Time.deltaTime.
    /// </summary>
    private const float TimeToSlideToCategory = 0.8f;
    /// <summary>
    /// Seconds taken by the magnet slide that settles a horizontal drag on the nearest column edge.
    /// </summary>
    private const float TimeToMagnet = 0.2f;
    private const int TopListRectHeight = 418;
    private const int TopListRectLeft = 18;
    private const int TopListRectWidth = 217;
    private const int TopNotScaleFrom = 320;

    // ReSharper restore InconsistentNaming

    private static OrderBy currentOrderBy;
    /// <summary>
    /// The category last requested by InitializeCategory, held until the load finishes and
    /// InitializeTable copies it into currentOrderBy.
    /// </summary>
    private static OrderBy currentOrderByNew;

    /// <summary>
    /// End point of the running slide. It may exceed MaxScrollPosition so that a slide can run
    /// forward through the wrap point.
    /// </summary>
    private static float finalSlidePosition;
    private static float initialSlidePosition;

    /// <summary>
    /// Rebuilds the scaled rect on each read, so it follows the current screen scale; the field
    /// only keeps the last result. It clips the table and is the hit area for horizontal drags.
    /// </summary>
    public static Rect StatisticsTableRect {
      get {
        statisticsTableRect = RectHelper.CreateScaledRect(
            ScaleType.ScalePosition,
            StatisticsTableRectLeft,
            StatisticsTableRectTop,
            StatisticsTableRectWidth,
            StatisticsTableRectHeight,
            LeftNotScaleFrom,
            TopNotScaleFrom
            );
        return statisticsTableRect;
      }
    }

    /// <summary>
    /// Rebuilt on each read like StatisticsTableRect; it clips the list rows and, together with the
    /// table rect, is the hit area for vertical drags.
    /// </summary>
    public static Rect TopListRect {
      get {
        topListRect = RectHelper.CreateScaledRect(
            ScaleType.ScalePosition,
            TopListRectLeft,
            TopListRectTop,
            TopListRectWidth,
            TopListRectHeight,
            LeftNotScaleFrom,
            TopNotScaleFrom
            );
        return topListRect;
      }
    }

    /// <summary>
    /// Cleared by InitializeCategory and set by InitializeTable and InitializeMyScore, so each of
    /// those runs once per requested category after loading ends.
    /// </summary>
    private static bool isMyScoreWasInitialized;
    private static bool isTableWasInitialized;
    /// <summary>
    /// Touch position from the previous Moved or Began frame; each drag step is measured from it.
    /// </summary>
    private static Vector2 lastTouchPosition;
    /// <summary>
    /// Horizontal scroll in layout units, kept between 0 and MaxScrollPosition by MoveHorizontal;
    /// column i is drawn at i * 116 - leftOffset, wrapped.
    /// </summary>
    private static float leftOffset;
    /// <summary>
    /// After InitializeMyScore this is the matching entry of table when one exists, so drawing code
    /// can recognise the player's row by reference.
    /// </summary>
    private static PilotScore myScore;
    /// <summary>
    /// Where the current touch began; the drag distance from it decides the scroll axis.
    /// </summary>
    private static Vector2 scrollPositionTouchStart;
    private static Vector2 scrollSpeed;
    private static int touchDirection; // 0 = noset; 1 = horizontal; 2 = vertical
    /// <summary>
    /// The table that is drawn. It is null until the first load completes, and it keeps the
    /// previous category's rows while newTable loads.
    /// </summary>
    private static TopScores table;
    /// <summary>
    /// The table requested most recently; only its loading state is read, through IsTableReady.
    /// </summary>
    private static TopScores newTable;
    /// <summary>
    /// Seconds left in the running slide, 0 when none; timeToSlide holds the full duration so the
    /// remaining fraction can be computed.
    /// </summary>
    private static float timeLeftToSlide;
    /// <summary>
    /// Vertical scroll in layout units, kept by MoveVertical between 0 and (Count - 10) * 42.
    /// </summary>
    private static float topOffset;
    private static float timeToSlide;

    /// <summary>
    /// Place 0 marks an own score with no rank. The pinned row then shows "-" as its rank and
    /// values computed from Profile.Pilot instead of the score's fields.
    /// </summary>
    private static bool IsMyScoreFromProfile {
      get { return IsTableReady && myScore.Place == 0; }
    }

    /// <summary>
    /// True when the own rank falls inside the loaded rows, for example Place 7 of 20; only then
    /// does InitializeMyScore scroll to the player's row.
    /// </summary>
    private static bool IsMyScoreInTable {
      get { return IsTableReady && myScore.Place != 0 && myScore.Place <= table.ScoresTable.Count; }
    }

    /// <summary>
    /// The most recently requested table has finished loading and no own-score load is pending.
    /// table can still hold the previous category until Initialization swaps it. Every scroll and
    /// snap is ignored while this is false.
    /// </summary>
    private static bool IsTableReady {
      get {
        return
            newTable != null &&
            !newTable.IsLoading &&
            !TopScoresManager.IsLoadingMineScore;
      }
    }

    /// <summary>
    /// Full width of all columns, which is the length of one horizontal wrap. GetIndexForCategory
    /// maps fifteen distinct values, so this is at least 15 * 116 = 1740.
    /// </summary>
    private static int MaxScrollPosition {
      get { return Enum.GetValues(typeof(OrderBy)).Length * ScoreCellFullWidth; }
    }

    /// <summary>
    /// DrawCell adds the 75-unit gap between TopListRectTop and this top to table rows so they line
    /// up with the list rows.
    /// </summary>
    private static int StatisticsTableRectTop {
      get { return 56; }
    }

    private static int TopListRectTop {
      get { return 131; }
    }

    private static Rect statisticsTableRect = new Rect(0, 0, 0, 0);
    private static Rect topListRect = new Rect(0, 0, 0, 0);

    /// <summary>
    /// Resets scrolling and selection and requests the flight-time table. Setting table to null
    /// lets OnCategoryClick accept that request even though nothing is ready yet.
    /// </summary>
    public static void Awake() {
      leftOffset = 0;
      topOffset = 0;
      table = null;
      myScore = null;
      currentOrderBy = OrderBy.FlightTime;
      OnCategoryClick(new object[] { currentOrderBy });
    }

    public static void Back() {
      GuiMenuCommon.Click.OnBackClick(null);
    }

    /// <summary>
    /// Adds a step to leftOffset and wraps it into 0..MaxScrollPosition, so the columns form a
    /// loop. For example, leftOffset 10 with delta -30 gives -20, which becomes MaxScrollPosition -
    /// 20. Only one wrap is applied per call. With needToScale the step is first divided by
    /// SizeMultiplier; Update uses this for raw touch deltas.
    /// </summary>
    public static void MoveHorizontal(float delta, bool needToScale = false) {
      if (IsTableReady)
      {
        if (needToScale)
          delta /= DeviceMultipliers.SizeMultiplier;

        leftOffset += delta;

        if (leftOffset < 0)
          leftOffset += MaxScrollPosition;
        if (leftOffset > MaxScrollPosition)
          leftOffset -= MaxScrollPosition;
      }
    }

    /// <summary>
    /// Adds a step to topOffset and clamps it to the scrollable range. InitializeMyScore and the
    /// vertical snap set topOffset to 0 first and pass the absolute target, so this also works as a
    /// clamped setter.
    /// </summary>
    public static void MoveVertical(float delta, bool needToScale = false) {
      if (IsTableReady)
      {
        if (needToScale)
          delta /= DeviceMultipliers.SizeMultiplier;
        topOffset += delta;

        // Clamped so the last row can scroll no higher than the tenth visible row. The limit is
        // (Count - 10) * 42 pixels; it is negative with fewer than ten rows, so the zero clamp
        // comes after it.
        if (topOffset > (table.ScoresTable.Count - 10) * ScoreItemFullHeight)
          topOffset = (table.ScoresTable.Count - 10) * ScoreItemFullHeight;

        if (topOffset < 0)
          topOffset = 0;
      }
    }

    /// <summary>
    /// Settles the scroll on whole cells after a drag. Update calls it on every touch-free frame
    /// while touchDirection keeps its last axis, so both branches must be idempotent. An aligned
    /// horizontal offset gives equal slide end points and so no slide, and the vertical snap
    /// returns the same value.
    /// </summary>
    public static void OnTouchEnd(bool isHorizontal) {
      if (IsTableReady)
      {
        // The timeLeftToSlide test stops a running magnet or category slide from being restarted
        // on every frame.
        if (timeLeftToSlide == 0 && isHorizontal) {
          // Rounds to the nearest column edge: a remainder below half a cell (58) rounds down,
          // otherwise up. For 250, the remainder 18 gives 232; for 300, the remainder 68 gives
          // 348. SlideToCategory then plays the 0.2-second slide.
          if ((int)leftOffset % ScoreCellFullWidth < ScoreCellFullWidth / 2) {
            int finalPosition = (int)leftOffset - (int)leftOffset % ScoreCellFullWidth;
            initialSlidePosition = leftOffset;
            finalSlidePosition = finalPosition;
            timeToSlide = TimeToMagnet;
            timeLeftToSlide = initialSlidePosition == finalSlidePosition ? 0 : timeToSlide;
          } else {
            int finalPosition = (int)leftOffset - (int)leftOffset % ScoreCellFullWidth + ScoreCellFullWidth;
            initialSlidePosition = leftOffset;
            finalSlidePosition = finalPosition;
            timeToSlide = TimeToMagnet;
            timeLeftToSlide = initialSlidePosition == finalSlidePosition ? 0 : timeToSlide;
          }
        }

        if (!isHorizontal)
        {
          // Rounds rows the same way at half of 42 = 21, so topOffset 100 (remainder 16) snaps to
          // 84. Unlike columns it jumps without animation. Zeroing topOffset before MoveVertical
          // makes the clamp apply to the rounded value.
          if ((int) topOffset % ScoreItemFullHeight < ScoreItemFullHeight/2)
          {
            int finalPosition = (int) topOffset - (int) topOffset%ScoreItemFullHeight;
            topOffset = 0;
            MoveVertical(finalPosition);
          }
          else
          {
            int finalPosition = (int) topOffset - (int) topOffset%ScoreItemFullHeight + ScoreItemFullHeight;
            topOffset = 0;
            MoveVertical(finalPosition);
          }
        }
      }
    }

    /// <summary>
    /// Initialization runs before drawing, so a table that has just finished loading is shown in
    /// the same frame. While a new category loads, the old table stays visible under a translucent
    /// cover with the loading text; before any table exists, only the text is drawn.
    /// </summary>
    public static void OnGui() {
      DrawDialogName();
      DrawBackground();
      Initialization();
      if (table != null) {
        DrawTopListWindow();
        DrawStatisticsTableWindow();
        if (!IsTableReady) {
          DrawTableCover();
          DrawLoadingString();
        }
      }
      else
        DrawLoadingString();
    }

    /// <summary>
    /// Advances any slide first, then reads touches. Only a single touch scrolls; two or more
    /// touches neither scroll nor end the drag.
    /// </summary>
    public static void Update() {
      SlideToCategory();
      // How far a finger must travel on one axis before the drag picks that axis; on a
      // 960-pixel-wide screen this is 48 pixels.
      float scrollWidthLimit = Screen.width / 20f;

      int touchLength = Input.touchCount;
      if (touchLength == 1) {
        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began) {
          scrollPositionTouchStart = touch.position;
          scrollSpeed = Vector2.zero;
          lastTouchPosition = touch.position;
          touchDirection = 0;
        }
        if (touch.phase == TouchPhase.Moved) {
          // Horizontal wins when both thresholds are passed in the same frame, and it is only
          // taken inside the table rect. A horizontal move outside that rect leaves the axis unset
          // for that frame without trying vertical.
          if (touchDirection == 0) {
            if (Mathf.Abs(touch.position.x - scrollPositionTouchStart.x) > scrollWidthLimit) {
              if (RectHelper.IsTouchInRect(touch, StatisticsTableRect)) {
                // The step is measured from the last frame, not from the touch start.
                // lastTouchPosition moves on every Moved frame, so travel made before the axis is
                // chosen is never applied. Moving the finger left increases leftOffset.
                MoveHorizontal(lastTouchPosition.x - touch.position.x, true);
                touchDirection = 1;
              }
            } else if (Mathf.Abs(touch.position.y - scrollPositionTouchStart.y) > scrollWidthLimit) {
              if (RectHelper.IsTouchInRect(touch, TopListRect) || RectHelper.IsTouchInRect(touch, StatisticsTableRect)) {
                // Unity's touch y grows upward, so moving the finger up increases topOffset.
                MoveVertical(touch.position.y - lastTouchPosition.y, true);
                touchDirection = 2;
              }
            }
          } else if (touchDirection == 1) {
            if (RectHelper.IsTouchInRect(touch, StatisticsTableRect))
              MoveHorizontal(lastTouchPosition.x - touch.position.x, true);
          }
          else
            if (RectHelper.IsTouchInRect(touch, TopListRect) || RectHelper.IsTouchInRect(touch, StatisticsTableRect))
        MoveVertical(touch.position.y - lastTouchPosition.y, true);
          scrollSpeed = (scrollSpeed + (touch.position - lastTouchPosition)/Time.deltaTime)*0.5f;
          lastTouchPosition = touch.position;
        }
      }
      // A lifted finger ends the drag with the snap for the axis it used; a drag that never picked
      // an axis gets no snap.
      if (touchLength == 0)
      if (touchDirection != 0)
        OnTouchEnd(touchDirection == 1);
    }

    /// <summary>
    /// Panel behind both windows, sized by its texture.
    /// </summary>
    private static void DrawBackground() {
      Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTopScoresBack"];
      Rect position = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 10, 54, texture.width, texture.height, LeftNotScaleFrom, TopNotScaleFrom);
      GUI.DrawTexture(position, texture);
    }

    private static void DrawCategoryColumn(OrderBy orderBy) {
      foreach (PilotScore pilotScore in table.ScoresTable)
        DrawCell(orderBy, pilotScore);
    }

    /// <summary>
    /// Draws one value cell in the coordinates of the current group: the table group for list rows,
    /// or the pinned-row group with top 0. Columns wrap: index 0 with leftOffset 300 gives -300,
    /// which is at most -116 and so moves to MaxScrollPosition - 300, behind the last column. The
    /// column cull always applies; the row cull is skipped for the pinned row.
    /// </summary>
    private static void DrawCell(OrderBy orderBy, PilotScore pilotScore, bool isInTable = true) {
      bool isMyScore = pilotScore == myScore;
      int index = pilotScore.Place - 1;

      int catoryIndex = GetIndexForCategory(orderBy);
      int left = (catoryIndex * ScoreCellFullWidth - (int)leftOffset);
      if (left <= -ScoreCellFullWidth)
        left += MaxScrollPosition;
      if (NeedToDrawCategory(left)) {
        if (NeedToDrawPilotScore(index) || !isInTable) {
          // The table group starts 75 units above the list group, so 75 is added to put row 0
          // level with the first list row. Index 3 at topOffset 84 lands at 75 + 126 - 84 = 117.
          int top = isInTable ? TopListRectTop - StatisticsTableRectTop + index * ScoreItemFullHeight - (int)topOffset : 0;
          const int leftNotScaleFrom = 0;
          const int topNotScaleFrom = 0;

          // Row and column parity together pick dark or light, so neighbouring cells differ on
          // both axes.
          Texture texture = (index + catoryIndex + 1) % 2 == 0
                              ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuStatisticsCellDark"]
                              : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuStatisticsCellLight"];
          Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texture.width, texture.height, leftNotScaleFrom, topNotScaleFrom);
          GUI.DrawTexture(rect, texture);

          GUIStyle style = StyleHelper.LabelStyle;

          // Values are blue in the table and grey in the pinned row; the sort column overrides
          // both with orange.
          style.normal.textColor = isInTable ? ColorHelper.LightBlueColor : ColorHelper.LightGreyColor;
          if (orderBy == currentOrderBy)
            style.normal.textColor = ColorHelper.OrangeColor;

          style.alignment = TextAnchor.MiddleCenter;
          // The label rect is 100 units wider than the cell and centred on it, so longer values
          // spill past the cell edges instead of being cut.
          rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left-50, top, texture.width+100, texture.height, leftNotScaleFrom, topNotScaleFrom);
          LabelHelper.GuiLabel(rect, GetValueForCategory(orderBy, pilotScore), style);
        }
      }
    }

    /// <summary>
    /// Back button on the top bar and the localized title.
    /// </summary>
    private static void DrawDialogName() {
      string labelString = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
      GuiMenuCommon.Draw.DrawMainTopButton(labelString, Back, true);

      labelString = LocalizationManager.ToLocalizedString(LocalizationKey.Statistics);
      GuiMenuCommon.Draw.DrawTitle(labelString, null);
    }

    /// <summary>
    /// Centres the localized loading text over a full 960 by 640 layout area at 60 percent opacity.
    /// ResetOpacity after the label keeps that opacity out of later draws.
    /// </summary>
    private static void DrawLoadingString() {
      FontHelper.SetFontSize(FontSize.Pt40);

      const int rectLeft = 0;
      const int rectTop = 0;
      const int rectWidth = 960;
      const int rectHeight = 640;
      const int leftNotScaleFrom = -1;
      const int topNotScaleFrom = -1;

      Rect rect = RectHelper.CreateScaledRect(
          ScaleType.ScalePositionAndSize,
          rectLeft,
          rectTop,
          rectWidth,
          rectHeight,
          leftNotScaleFrom,
          topNotScaleFrom
          );

      ColorHelper.SetOpacity(0.6f);

      GUIStyle style = StyleHelper.LabelStyle;
      style.normal.textColor = ColorHelper.OrangeColor;
      style.alignment = TextAnchor.MiddleCenter;

      LabelHelper.GuiLabel(rect, LocalizationManager.ToLocalizedString(LocalizationKey.Loading), style);
      ColorHelper.ResetOpacity();
    }

    /// <summary>
    /// Darkens both windows while a new category loads. Only the background texture's size is used:
    /// the rect is inset by 2 units on each side of the background, with top TopListRectTop - 75 =
    /// 56, and the line texture is stretched over it at 70 percent opacity.
    /// </summary>
    private static void DrawTableCover() {
      Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuTopScoresBack"];
      Rect rect = RectHelper.CreateScaledRect(
          ScaleType.ScalePosition,
          12,
          TopListRectTop - 75,
          texture.width - 4,
          texture.height - 4,
          LeftNotScaleFrom,
          TopNotScaleFrom);
      texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
      ColorHelper.SetOpacity(0.7f);
      GUI.DrawTexture(rect, texture);
      ColorHelper.ResetOpacity();
    }

    /// <summary>
    /// Pins the player's row at MyScoreTop below both windows. Rank and name come from
    /// DrawPilotScore in screen layout. The values go in a one-row group aligned with the table, so
    /// they scroll sideways with the columns but not with the list.
    /// </summary>
    private static void DrawMyScoreUnderTable() {
      DrawPilotScore(myScore, false);

      // Cover buttons under my score
      Rect coverRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                                 StatisticsTableRectLeft,
                                                 MyScoreTop,
                                                 StatisticsTableRectWidth,
                                                 ScoreItemFullHeight,
                                                 LeftNotScaleFrom,
                                                 TopNotScaleFrom);
      GUI.BeginGroup(coverRect);
      foreach (OrderBy orderBy in Enum.GetValues(typeof(OrderBy)))
        DrawCell(orderBy, myScore, false);
      GUI.EndGroup();
    }

    /// <summary>
    /// Draws the rank, platform icon and name part of a row. List rows sit inside the list group at
    /// index * 42 - topOffset; the pinned row goes at TopListRectLeft and MyScoreTop with the
    /// windows' scale anchors. The player is recognised by device name, place and name together, so
    /// the highlight appears in both places. myScore must be set; Initialization sets it in the
    /// same call that first sets table.
    /// </summary>
    private static void DrawPilotScore(PilotScore pilotScore, bool isInTable = true) {
      bool isMyScore = pilotScore.DeviceName == myScore.DeviceName && pilotScore.Place == myScore.Place && pilotScore.Name == myScore.Name;
      int index = pilotScore.Place - 1;

      if (NeedToDrawPilotScore(index) || !isInTable) {
        int left = isInTable ? 0 : TopListRectLeft;
        int top = isInTable ? index*ScoreItemFullHeight - (int)topOffset : MyScoreTop;
        int leftNotScaleFrom = isInTable ? 0 : LeftNotScaleFrom;
        int topNotScaleFrom = isInTable ? 0 : TopNotScaleFrom;
        // This local hides the static scroll offset; here it only moves the labels one unit down.
        int leftOffset = 1;
        Texture texture = index % 2 == 0
                            ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuStatisticsPositionDark"]
                            : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuStatisticsPositionLight"];
        if (isMyScore)
          texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuStatisticsPositionMy"];

        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                                left,
                                                top,
                                                texture.width,
                                                texture.height,
                                                leftNotScaleFrom,
                                                topNotScaleFrom);
        GUI.DrawTexture(rect, texture);

        GUIStyle style = StyleHelper.LabelStyle;
        style.normal.textColor = ColorHelper.LightGreyColor;
        style.alignment = isInTable ? TextAnchor.UpperRight : TextAnchor.UpperLeft;
        // In the list the rank is right-aligned in an 89-wide box ending at 39. In the pinned row
        // it is left-aligned from 5 in a 139-wide box, shifted another 15 when an unranked player
        // shows "-".
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                           left-50 + (isInTable ? 0 : 55) + (isMyScore && IsMyScoreFromProfile ? 15 : 0),
                                           top + leftOffset,
                                           (89 + (isInTable ? 0 : 50)),
                                           100,
                                           leftNotScaleFrom,
                                           topNotScaleFrom);

        //Rank
        LabelHelper.GuiLabel(rect, isMyScore && IsMyScoreFromProfile ? "-" : (pilotScore.Place) + ".", style);

        if (isInTable)
        {
          //logo
          var isAndroid = !IsIos(pilotScore.DeviceName);
          // Any device name that is not one of the iOS names, including an empty one, gets the
          // Android icon.
          var logoTexture  = isAndroid ? GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconAndroid"]
                                       : GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconIos"];
          // Icons are drawn at a fraction of their texture size: two thirds (less 4 units of
          // width) for Android, and half for iOS, which also sits 3 units lower.
          int logoTxtWidth   = isAndroid ? logoTexture.width*2/3 - 4: logoTexture.width/2;
          int logoTxtHeight  = isAndroid ? logoTexture.height*2/3 : logoTexture.height/2;

          rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                            left+45,
                                            top+10+(isAndroid?0:3),
                                            logoTxtWidth,
                                            logoTxtHeight,
                                            leftNotScaleFrom,
                                            topNotScaleFrom);

          GUI.DrawTexture(rect, logoTexture);
        }

        //Nick
        style.normal.textColor = ColorHelper.AlmostWhiteColor;
        style.alignment = TextAnchor.UpperRight;
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                           left+50,
                                           top + leftOffset,
                                           162,
                                           100,
                                           leftNotScaleFrom,
                                           topNotScaleFrom);

        // An unranked pinned row shows the profile's current pilot name rather than the name
        // stored in the score.
        LabelHelper.GuiLabel(rect, pilotScore == myScore && IsMyScoreFromProfile ? Profile.Pilot.Name : pilotScore.Name, style);
      }
    }

    /// <summary>
    /// Case-insensitive match of the name against five iOS device enum names; a null or empty name
    /// counts as not iOS.
    /// </summary>
    private static bool IsIos(string deviceName)
    {
      if (string.IsNullOrEmpty(deviceName)){
        return false;
      }
      return deviceName.ToUpper() == Device.IPad.ToString().ToUpper() || 
             deviceName.ToUpper() == Device.IPad2.ToString().ToUpper() ||
             deviceName.ToUpper() == Device.IPhone3GS.ToString().ToUpper() || 
             deviceName.ToUpper() == Device.IPhone4.ToString().ToUpper() || 
             deviceName.ToUpper() == Device.IPhone4S.ToString().ToUpper();
    }

    /// <summary>
    /// Draws every column; DrawCell drops off-screen columns and rows.
    /// </summary>
    private static void DrawStatisticsTable() {
      foreach (OrderBy orderBy in Enum.GetValues(typeof(OrderBy)))
        DrawCategoryColumn(orderBy);
    }

    /// <summary>
    /// Draws the clickable header of one column. The first column of a group wraps only after all 3
    /// * 116 = 348 units have left the left edge, matching the width NeedToDrawCategory gives it,
    /// so the group caption stays until the whole group is gone. For example, FragsOnPlayers (index
    /// 3) at leftOffset 600 has left -252 and is still drawn.
    /// </summary>
    private static void DrawStatisticsTableCaption(OrderBy orderBy) {
      int compositeIndex = GetIndexForCategory(orderBy);
      int left = compositeIndex * ScoreCellFullWidth - (int)leftOffset;
      if (IsCategoryFirstInComposition(orderBy))
      {
        // 3*116
        if (left <= -ScoreCellFullWidth * 3)
          left += MaxScrollPosition;
      }
      else
        if (left <= -ScoreCellFullWidth)
          left += MaxScrollPosition;
      
      if (NeedToDrawCategory(left, IsCategoryFirstInComposition(orderBy))) {
        const int top = 0;
        Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuCategoryBig"];
        Rect bigRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texture.width, texture.height, 0, 0);
        // The big rect is the click target for composite and plain columns alike; a click passes
        // this column's category to OnCategoryClick.
        ButtonHelper.Button(bigRect, OnCategoryClick, new object[] {orderBy});
        
        GUIStyle style = StyleHelper.LabelStyle;
        style.normal.textColor = ColorHelper.AlmostWhiteColor;
        style.alignment = TextAnchor.MiddleCenter;

        if (IsCategoryComposite(orderBy)) {
          // A composite column shows its own name on a small strip 35 units down, under the group
          // caption; the name is cut to 11 characters to fit.
          int bottom = top + 35;
          
          Rect rect;
          Texture smallTexture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuCategorySmall"];
          rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, bottom, smallTexture.width, smallTexture.height, 0, 0);
          GUI.DrawTexture(rect, smallTexture);

          style.normal.textColor = orderBy == currentOrderBy ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor;
          rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left - 20, bottom, smallTexture.width + 40, smallTexture.height, 0, 0);
          
          string name = GetNameForCategory(orderBy);
          if (name.Length > 11)
            name = name.Substring(0, 11);
          LabelHelper.GuiLabel(rect, name, style);
        }
        else {
          // A plain column shows its name centred on the big texture, with no group caption above
          // it.
          Texture texture2 = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuCategoryBig"];
          Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texture2.width, texture2.height, 0, 0);
          GUI.DrawTexture(rect, texture2);

          style.normal.textColor = orderBy == currentOrderBy ? ColorHelper.OrangeColor : ColorHelper.AlmostWhiteColor;
          LabelHelper.GuiLabel(rect, GetNameForCategory(orderBy), style);
        }
      }
    }

    /// <summary>
    /// Drawn after the group captions, so the per-column captions and their buttons sit on top.
    /// </summary>
    private static void DrawStatisticsTableCaptions() {
      foreach (OrderBy orderBy in Enum.GetValues(typeof(OrderBy)))
        DrawStatisticsTableCaption(orderBy);
    }

    /// <summary>
    /// A group caption is drawn once per group, from its first column only.
    /// </summary>
    private static void DrawStatisticsTableCaptionsCompositeTextures() {
      foreach (OrderBy orderBy in Enum.GetValues(typeof(OrderBy)))
        if (IsCategoryFirstInComposition(orderBy))
          DrawStatisticsTableCaptionCompositeTexture(orderBy);
    }

    /// <summary>
    /// Draws a group caption across its three columns, with the group's localized name near the
    /// top. It uses the same wrap and cull as the first column's own caption, so both appear and
    /// vanish together.
    /// </summary>
    private static void DrawStatisticsTableCaptionCompositeTexture(OrderBy orderBy) {
      int categoryIndex = GetIndexForCategory(orderBy);
      int left = categoryIndex * ScoreCellFullWidth - (int)leftOffset;

      if (IsCategoryFirstInComposition(orderBy))
      {
        // 3*116
        if (left <= -ScoreCellFullWidth * 3)
          left += MaxScrollPosition;
      }
      else
        if (left <= -ScoreCellFullWidth)
          left += MaxScrollPosition;

      if (NeedToDrawCategory(left, IsCategoryFirstInComposition(orderBy))) {        
        const int top = 0;

        if (IsCategoryComposite(orderBy) && IsCategoryFirstInComposition(orderBy)) {
          Rect rect;
          
          Texture categoryCaption = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuCategoryCaption"];
          rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, categoryCaption.width, categoryCaption.height, 0, 0);
          GUI.DrawTexture(rect, categoryCaption);

          GUIStyle style = StyleHelper.LabelStyle;
          style.normal.textColor = ColorHelper.AlmostWhiteColor;
          style.alignment = TextAnchor.UpperCenter;
          rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top+3, categoryCaption.width, categoryCaption.height, 0, 0);
          LabelHelper.GuiLabel(rect, GetNameForComposition(orderBy), style);
        }
      }
    }

    /// <summary>
    /// Everything is clipped to the table rect. Draw order sets the layering: cells at 30 pt first,
    /// then group captions and column captions at 24 pt on top.
    /// </summary>
    private static void DrawStatisticsTableWindow() {
      GUI.BeginGroup(StatisticsTableRect);
      FontHelper.SetFontSize(FontSize.Pt30);
      DrawStatisticsTable();
      FontHelper.SetFontSize(FontSize.Pt24);
      DrawStatisticsTableCaptionsCompositeTextures();
      DrawStatisticsTableCaptions();
      GUI.EndGroup();
    }

    private static void DrawTopList() {
      foreach (PilotScore pilotScore in table.ScoresTable)
        DrawPilotScore(pilotScore);
    }

    /// <summary>
    /// Headers "#" and the localized name label, 37 units above the first list row.
    /// </summary>
    private static void DrawTopListCaption() {
      FontHelper.SetFontSize(FontSize.Pt30);
      GUIStyle style = StyleHelper.LabelStyle;
      style.normal.textColor = ColorHelper.AlmostWhiteColor;

      int bottom = TopListRectTop - 37;
      Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, TopListRectLeft + 26, bottom, 500, 100, LeftNotScaleFrom, TopNotScaleFrom);
      LabelHelper.GuiLabel(rect, "#", style);

      style.alignment = TextAnchor.UpperRight;
      rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, TopListRectLeft + 73, bottom, 142, 100, LeftNotScaleFrom, TopNotScaleFrom);
      LabelHelper.GuiLabel(rect, LocalizationManager.ToLocalizedString(LocalizationKey.Name), style);
    }

    /// <summary>
    /// List rows are clipped by the list group. The scroll bar sits 5 units right of the table, at
    /// 938, and spans the list height; the pinned row is drawn only once myScore exists.
    /// </summary>
    private static void DrawTopListWindow() {
      DrawTopListCaption();
      GUI.BeginGroup(TopListRect);
      DrawTopList();
      GUI.EndGroup();
      DrawVerticalScrollBar(StatisticsTableRectLeft + StatisticsTableRectWidth + 5, TopListRectTop, TopListRectHeight, LeftNotScaleFrom, TopNotScaleFrom);
      if (myScore != null)
        DrawMyScoreUnderTable();
    }

    /// <summary>
    /// Shown only when the rows overflow: with height 418, (Count - 1) * 42 must exceed 418, so
    /// Count is at least 11 and the divisor (Count - 10) * 42 is positive. The indicator maps
    /// topOffset over MoveVertical's range: with 20 rows the limit is 420, so topOffset 210 puts it
    /// halfway down the track.
    /// </summary>
    private static void DrawVerticalScrollBar(int left, int top, int height, int leftNotScaleFrom, int topNotScaleFrom) {
      if (height < (table.ScoresTable.Count - 1) * ScoreItemFullHeight) {
        //Draw line
        Texture rectTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, 5, height, leftNotScaleFrom, topNotScaleFrom);
        GUI.DrawTexture(rect, rectTexture);
        //Draw indicator
        Texture indicatorTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuScrollHint"];
        int indicatorRectHeight = height - indicatorTexture.height;
        int indicatorPosition = (int)(indicatorRectHeight * topOffset / ((table.ScoresTable.Count - 10) * ScoreItemFullHeight));
        rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition,
                                           left,
                                           top + indicatorPosition,
                                           indicatorTexture.width,
                                           indicatorTexture.height,
                                           leftNotScaleFrom,
                                           topNotScaleFrom);
        GUI.DrawTexture(rect, indicatorTexture);
      }
    }

    /// <summary>
    /// Maps each member of the four three-column groups (accuracy, hits per hour, per-hour rates,
    /// frags) to the group's leftmost column; a plain category maps to itself.
    /// </summary>
    private static OrderBy GetFirstCategoryInComposition(OrderBy orderBy) {
      OrderBy result = orderBy;
      if (IsCategoryComposite(orderBy)) {
        if (orderBy == OrderBy.BulletsAccuracy || orderBy == OrderBy.RocketsAccuracy || orderBy == OrderBy.AutoRocketsAccuracy)
          result = OrderBy.BulletsAccuracy;
        if (orderBy == OrderBy.BulletHitsPerHour || orderBy == OrderBy.RocketHitsPerHour || orderBy == OrderBy.AutoRocketHitsPerHour)
          result = OrderBy.BulletHitsPerHour;
        if (orderBy == OrderBy.FragsPerHour || orderBy == OrderBy.DeathsPerHour || orderBy == OrderBy.CrashesPerHour)
          result =  OrderBy.FragsPerHour;
        if (orderBy == OrderBy.FragsOnPlayers || orderBy == OrderBy.FragsOnBots ||orderBy == OrderBy.FragsPerGame)
          result =  OrderBy.FragsOnPlayers;
      }
      return result;
    }

    /// <summary>
    /// Uses the same grouping as GetFirstCategoryInComposition but returns each group's rightmost
    /// column.
    /// </summary>
    private static OrderBy GetLastCategoryInComposition(OrderBy orderBy) {
      OrderBy result = orderBy;
      if (IsCategoryComposite(orderBy)) {
        if (orderBy == OrderBy.BulletsAccuracy || orderBy == OrderBy.RocketsAccuracy || orderBy == OrderBy.AutoRocketsAccuracy)
          result = OrderBy.AutoRocketsAccuracy;
        if (orderBy == OrderBy.BulletHitsPerHour || orderBy == OrderBy.RocketHitsPerHour || orderBy == OrderBy.AutoRocketHitsPerHour)
          result = OrderBy.AutoRocketHitsPerHour;
        if (orderBy == OrderBy.FragsPerHour || orderBy == OrderBy.DeathsPerHour || orderBy == OrderBy.CrashesPerHour)
          result = OrderBy.CrashesPerHour;
        if (orderBy == OrderBy.FragsOnPlayers || orderBy == OrderBy.FragsOnBots || orderBy == OrderBy.FragsPerGame)
          result = OrderBy.FragsPerGame;
      }
      return result;
    }

    /// <summary>
    /// Fixes the left-to-right column order. The three members of each group have adjacent indexes,
    /// which is what lets a group caption span 3 * 116 units from its first column. Any value not
    /// listed throws.
    /// </summary>
    private static int GetIndexForCategory(OrderBy orderBy) {
      switch (orderBy) {
        case OrderBy.FlightTime:
          return 0;
        case OrderBy.WonPercent:
          return 1;
        case OrderBy.WonPerHour:
          return 2;
        case OrderBy.FragsOnPlayers:
          return 3;
        case OrderBy.FragsOnBots:
          return 4;
        case OrderBy.FragsPerGame:
          return 5;
        case OrderBy.FragsPerHour:
          return 6;
        case OrderBy.DeathsPerHour:
          return 7;
        case OrderBy.CrashesPerHour:
          return 8;
        case OrderBy.BulletHitsPerHour:
          return 9;
        case OrderBy.RocketHitsPerHour:
          return 10;
        case OrderBy.AutoRocketHitsPerHour:
          return 11;
        case OrderBy.BulletsAccuracy:
          return 12;
        case OrderBy.RocketsAccuracy:
          return 13;
        case OrderBy.AutoRocketsAccuracy:
          return 14;
        default:
          throw new NotImplementedException("no name for OrderBy " + orderBy);
      }
    }

    /// <summary>
    /// Column labels. Bullet, Rocket and AutoLock appear in both the hits-per-hour and the accuracy
    /// groups; the group caption tells them apart.
    /// </summary>
    private static string GetNameForCategory(OrderBy orderBy) {
      switch (orderBy) {
        case OrderBy.FlightTime:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Flown);
        case OrderBy.FragsOnPlayers:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Online);
        case OrderBy.FragsOnBots:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Local);
        case OrderBy.WonPercent:
          return LocalizationManager.ToLocalizedString(LocalizationKey.WonPercent);
        case OrderBy.WonPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.WonPerHour);
        case OrderBy.FragsPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Frags);
        case OrderBy.FragsPerGame:
          return LocalizationManager.ToLocalizedString(LocalizationKey.PerGame);
        case OrderBy.DeathsPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Deaths);
        case OrderBy.CrashesPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Crashes);
        case OrderBy.AutoRocketHitsPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.AutoLock);
        case OrderBy.RocketHitsPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Rocket);
        case OrderBy.BulletHitsPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Bullet);
        case OrderBy.AutoRocketsAccuracy:
          return LocalizationManager.ToLocalizedString(LocalizationKey.AutoLock);
        case OrderBy.RocketsAccuracy:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Rocket);
        case OrderBy.BulletsAccuracy:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Bullet);
        default:
          throw new NotImplementedException("no name for OrderBy " + orderBy);
      }
    }

    /// <summary>
    /// Group caption text, chosen through the group's first column; a plain category gets an empty
    /// string.
    /// </summary>
    private static string GetNameForComposition(OrderBy orderBy) {
      switch (GetFirstCategoryInComposition(orderBy)) {
        case OrderBy.FragsPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.PerHour);
        case OrderBy.BulletHitsPerHour:
          return LocalizationManager.ToLocalizedString(LocalizationKey.HitsPerHour);
        case OrderBy.BulletsAccuracy:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Accuracy);
       case OrderBy.FragsOnPlayers:
          return LocalizationManager.ToLocalizedString(LocalizationKey.Frags);
      }
      return string.Empty;
    }

    /// <summary>
    /// Formats the cell text for one category.
    /// </summary>
    private static string GetValueForCategory(OrderBy orderBy, PilotScore score) {
      // An unranked own row takes its values from the local Profile.Pilot, and each rate returns
      // "0" when its divisor is zero. Per-hour rates scale by 3600 seconds: 30 frags over 5400
      // flight seconds give 3600 * 30 / 5400 = 20.
      if (score == myScore && IsMyScoreFromProfile) {
        switch (orderBy) {
          case OrderBy.FlightTime:
            return Profile.Pilot.FlightSeconds.GetFormattedTimeHourMinutesString(true,false,true);
          case OrderBy.FragsPerGame:
            return
                Profile.Pilot.DeathMatchJoined == 0
                    ? "0"
                    : (Profile.Pilot.FragsOnPlayers/Profile.Pilot.DeathMatchJoined).GetFormattedMoneyString();
          case OrderBy.FragsOnPlayers:
            return Profile.Pilot.FragsOnPlayers.GetFormattedMoneyString();
          case OrderBy.FragsOnBots:
            return Profile.Pilot.FragsOnBots.GetFormattedMoneyString();
          case OrderBy.WonPercent:
            return Profile.Pilot.DeathMatchJoined == 0
                ? "0"
                : (100*Profile.Pilot.DeathMatchWonNotOnlyBot/Profile.Pilot.DeathMatchJoined).GetFormattedMoneyString() + "%";
          case OrderBy.WonPerHour:
            return
                Profile.Pilot.FlightSeconds == 0
                    ? "0"
                    : (3600*Profile.Pilot.DeathMatchWonNotOnlyBot/Profile.Pilot.FlightSeconds).GetFormattedMoneyString();
          case OrderBy.FragsPerHour:
            return Profile.Pilot.FlightSeconds == 0
                       ? "0"
                       : (3600*Profile.Pilot.FragsOnPlayers/Profile.Pilot.FlightSeconds).GetFormattedMoneyString();
          case OrderBy.DeathsPerHour:
            return
                Profile.Pilot.FlightSeconds == 0
                    ? "0"
                    : (3600*Profile.Pilot.Deaths/Profile.Pilot.FlightSeconds).GetFormattedMoneyString();
          case OrderBy.CrashesPerHour:
            return
                  Profile.Pilot.FlightSeconds == 0
                      ? "0"
                      : (3600*Profile.Pilot.Crashes/Profile.Pilot.FlightSeconds).GetFormattedMoneyString();
          case OrderBy.AutoRocketHitsPerHour:
            return Profile.Pilot.FlightSeconds == 0
                       ? "0"
                       : (3600*Profile.Pilot.AutoRocketHitCount/Profile.Pilot.FlightSeconds).GetFormattedMoneyString();
          case OrderBy.RocketHitsPerHour:
            return Profile.Pilot.FlightSeconds == 0
                       ? "0"
                       : (3600*Profile.Pilot.RocketHitCount/Profile.Pilot.FlightSeconds).GetFormattedMoneyString();
          case OrderBy.BulletHitsPerHour:
            return Profile.Pilot.FlightSeconds == 0
                       ? "0"
                       : (3600*Profile.Pilot.BulletHitCount/Profile.Pilot.FlightSeconds).GetFormattedMoneyString();
          case OrderBy.AutoRocketsAccuracy:
            // Accuracy uses float arithmetic with two decimals, so 45 hits from 60 shots give
            // 75.00%.
            return Profile.Pilot.AutoRocketShotCount == 0
                       ? "0"
                       : (100f*Profile.Pilot.AutoRocketHitCount/Profile.Pilot.AutoRocketShotCount).ToString("0.00") + "%";
          case OrderBy.RocketsAccuracy:
            return Profile.Pilot.RocketShotCount == 0
                       ? "0"
                       : (100f*Profile.Pilot.RocketHitCount/Profile.Pilot.RocketShotCount).ToString("0.00") + "%";
          case OrderBy.BulletsAccuracy:
            return Profile.Pilot.BulletShotCount == 0
                       ? "0"
                       : (100f*Profile.Pilot.BulletHitCount/Profile.Pilot.BulletShotCount).ToString("0.00") + "%";
          default:
            throw new NotImplementedException("no value for OrderBy " + orderBy);
        }
      }
      // Ranked rows, including a ranked own row, show the values stored in the score.
      switch (orderBy) {
        case OrderBy.FlightTime:
          return score.FlightTime.GetFormattedTimeHourMinutesString(true,false,true);
        case OrderBy.FragsPerGame:
          return score.FragsPerGame.GetFormattedMoneyString();
        case OrderBy.FragsOnPlayers:
          return score.FragsOnPlayers.GetFormattedMoneyString();
        case OrderBy.FragsOnBots:
          return score.FragsOnBots.GetFormattedMoneyString();
        case OrderBy.WonPercent:
          return score.WonPercent.GetFormattedMoneyString() + "%";
        case OrderBy.WonPerHour:
          return score.WonPerHour.GetFormattedMoneyString();
        case OrderBy.FragsPerHour:
          return score.FragsPerHour.GetFormattedMoneyString();
        case OrderBy.DeathsPerHour:
          return score.DeathsPerHour.GetFormattedMoneyString();
        case OrderBy.CrashesPerHour:
          return score.CrashesPerHour.GetFormattedMoneyString();
        case OrderBy.AutoRocketHitsPerHour:
          return score.AutoRocketHitsPerHour.GetFormattedMoneyString();
        case OrderBy.RocketHitsPerHour:
          return score.RocketHitsPerHour.GetFormattedMoneyString();
        case OrderBy.BulletHitsPerHour:
          return score.BulletHitsPerHour.GetFormattedMoneyString();
        // Accuracy fields only get "%" appended, without the formatting the other columns use.
        case OrderBy.AutoRocketsAccuracy:
          return score.AutoRocketsAccuracy + "%";
        case OrderBy.RocketsAccuracy:
          return score.RocketsAccuracy + "%";
        case OrderBy.BulletsAccuracy:
          return score.BulletsAccuracy + "%";
        default:
          throw new NotImplementedException("no value for OrderBy " + orderBy);
      }
    }

    /// <summary>
    /// Commits a finished load once per request. InitializeTable must run first, because
    /// InitializeMyScore reads the currentOrderBy and table it sets.
    /// </summary>
    private static void Initialization() {
      if (IsTableReady) {
        if (!isTableWasInitialized)
          InitializeTable();
        if (!isMyScoreWasInitialized)
          InitializeMyScore();
      }
    }

    /// <summary>
    /// Starts loading a category. newTable and the own-score request go to TopScoresManager and
    /// both flags are cleared, while table and currentOrderBy stay unchanged until the load
    /// completes. The own score returned here is not kept; InitializeMyScore asks for it again.
    /// </summary>
    private static void InitializeCategory(OrderBy newOrderBy) {
      currentOrderByNew = newOrderBy;
      newTable = TopScoresManager.GetBy(newOrderBy);
      TopScoresManager.GetMineScoreBy(newOrderBy);
      isMyScoreWasInitialized = false;
      isTableWasInitialized = false;
    }

    /// <summary>
    /// Takes the own score, swaps in the matching list entry when there is one, and scrolls so the
    /// player's row is fifth from the top. Place 12 gives (12 - 5) * 42 = 294, which MoveVertical
    /// clamps if needed; places 1 to 5 and ranks outside the loaded rows leave the list at the top.
    /// </summary>
    private static void InitializeMyScore() {
      myScore = TopScoresManager.GetMineScoreBy(currentOrderBy);
      SetMyScoreFromTable();
      topOffset = 0;
      MoveVertical(myScore.Place > 5 && IsMyScoreInTable ? (myScore.Place - 5) * ScoreItemFullHeight : 0);
      isMyScoreWasInitialized = true;
    }

    /// <summary>
    /// Slides to the first column of the chosen category's group so the whole group comes into
    /// view, then makes the new category and table current.
    /// </summary>
    private static void InitializeTable() {
      InitializeSlideToCategory(GetFirstCategoryInComposition(currentOrderByNew));
      currentOrderBy = currentOrderByNew;
      table = TopScoresManager.GetBy(currentOrderBy);
      isTableWasInitialized = true;
    }

    /// <summary>
    /// Sets up a 0.8-second slide from the current offset to the target column's edge at index *
    /// 116.
    /// </summary>
    private static void InitializeSlideToCategory(OrderBy newOrderBy) {
      initialSlidePosition = leftOffset;
      finalSlidePosition = (GetIndexForCategory(newOrderBy)) * ScoreCellFullWidth;
      // Because the enum length times 116 equals MaxScrollPosition, this measures the backward
      // distance from start to target within one wrap. When it is at least seven columns and the
      // target lies to the left, the target moves one wrap forward. From column 12 (1392) to
      // column 0 the distance is 1392, so the slide runs up to MaxScrollPosition, which draws the
      // same as 0.
      if ((initialSlidePosition - finalSlidePosition + Enum.GetValues(typeof(OrderBy)).Length * ScoreCellFullWidth) % (MaxScrollPosition) >= ScoreCellFullWidth*7 && finalSlidePosition < initialSlidePosition)
        finalSlidePosition += MaxScrollPosition;
      timeToSlide = TimeToSlideToCategory;
      timeLeftToSlide = initialSlidePosition == finalSlidePosition ? 0 : timeToSlide;
    }

    /// <summary>
    /// Only flight time, win percent and wins per hour stand alone; every other category belongs to
    /// a three-column group.
    /// </summary>
    private static bool IsCategoryComposite(OrderBy orderBy) {
      return orderBy != OrderBy.FlightTime && orderBy != OrderBy.WonPercent && orderBy != OrderBy.WonPerHour;
    }

    private static bool IsCategoryFirstInComposition(OrderBy orderBy) {
      return IsCategoryComposite(orderBy) && orderBy == GetFirstCategoryInComposition(orderBy);
    }

    /// <summary>
    /// A column is drawn when its right edge is at or right of 0 and its left edge is before 696.
    /// Plain columns use width 115, so left -115 is still drawn and -116 is not. A group's first
    /// column uses 348, so the group caption stays while any part of the group shows.
    /// </summary>
    private static bool NeedToDrawCategory(int left, bool isCaptionFirstInComposition = false) {
      int categoryWidth = (isCaptionFirstInComposition ? 3*ScoreCellFullWidth : ScoreCellFullWidth-1);
      return left + (categoryWidth) >= 0 && left < ScoreCellFullWidth * ColumnsToShow;
    }

    /// <summary>
    /// A row is drawn when its bottom is below the scroll top and its top is less than 462 units
    /// down. At topOffset 84 this keeps the rows with index 2 to 12.
    /// </summary>
    private static bool NeedToDrawPilotScore(int index) {
      return (index + 1) * ScoreItemFullHeight - (int)topOffset > 0 && (index - 11) * ScoreItemFullHeight - (int)topOffset < 0;
    }

    /// <summary>
    /// Ignores clicks while a load is running. A null table means nothing has loaded yet, which
    /// lets the first request from Awake through.
    /// </summary>
    private static void OnCategoryClick(object[] objects) {
      if (table == null || IsTableReady) {
        OrderBy orderBy = (OrderBy)(objects[0]);
        InitializeCategory(orderBy);
      }
    }

    /// <summary>
    /// Finds the list entry with this device's unique id and the profile's pilot name; if several
    /// match, the last one wins. Holding that exact object lets drawing code compare rows with
    /// myScore by reference.
    /// </summary>
    private static void SetMyScoreFromTable() {
      foreach (PilotScore pilotScore in table.ScoresTable)
        if (pilotScore.UniqueId == Options.DeviceUniqueId && pilotScore.Name == Profile.Pilot.Name)
          myScore = pilotScore;
    }

    /// <summary>
    /// Runs on every Update while a slide is active. The remaining fraction falls from 1 to 0, so
    /// the Lerp moves leftOffset from the start position to the end position. At zero the offset is
    /// re-applied through MoveHorizontal from 0, which folds an end point beyond MaxScrollPosition
    /// back into range.
    /// </summary>
    private static void SlideToCategory() {
      if (timeLeftToSlide > 0) {
        timeLeftToSlide -= Time.deltaTime;
        if (timeLeftToSlide < 0)
          timeLeftToSlide = 0;
        leftOffset = Mathf.Lerp(finalSlidePosition, initialSlidePosition,
                                timeLeftToSlide / timeToSlide);
        if (timeLeftToSlide == 0) {
          var prevOffset = leftOffset;
          leftOffset = 0;
          MoveHorizontal(prevOffset);
        }
      }
    }
  }
}
