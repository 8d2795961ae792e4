/*
 * Draws a player rating table of tinted sliders with name labels, and screen markers above enemy
 * helicopters. Init must run first, because it sets the scale that every later placement
 * multiplies by. UpdateRatingTable rebuilds the rows through InitSliders whenever the rated set
 * changes, then stacks them in list order and turns each rating into a slider fill. With
 * IsShowTeams set, rows are grouped by team with the leading team first, and two team-total bars
 * are added. The enemy marker methods rebuild one image pair per enemy, keyed by user id, and
 * UpdateEnemyIndicatorsPosition reprojects them. Visible toggles rows, team bars and the victim
 * indicator, but not enemy markers.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Irrelevant.Assets.Scripts.GUI.Elements;
using Irrelevant.Assets.Scripts.World.Players;
using UnityEngine;

#endregion

namespace Irrelevant.Assets.Scripts.GUI
{
  public class GuiPlayersRating
  {
    /// <summary>
    /// Selects the team layout in UpdateRatingTable, makes InitSliders create team bars, and picks
    /// team textures for enemy markers; it is read at call time, so change it before the next
    /// rebuild.
    /// </summary>
    public bool IsShowTeams;
    private bool enabled = true;
    /// <summary>
    /// The enemies last passed in; UpdateEnemyIndicatorsPosition walks this list, so enemies whose
    /// marker was skipped as duplicates are looked up through playersIndicators.
    /// </summary>
    private List<Helicopter> enemyIndicators;
    /// <summary>
    /// Parallel to indicatorsArrow and indexed through playersIndicators; the array is sized to the
    /// full enemy list, so skipped duplicate ids leave null slots at the end.
    /// </summary>
    private GuiImage[] indicators;
    private GuiImage[] indicatorsArrow;
    private GuiLabel[] names;
    private Dictionary<int, int> playersIndicators;
    /// <summary>
    /// Maps a user id to its index in sliders and names; only players that had a helicopter when
    /// InitSliders ran have an entry.
    /// </summary>
    private Dictionary<int, int> playersSliders;
    /// <summary>
    /// GUI scale from Init; until Init runs it is 0, which makes every placement below collapse to
    /// zero size.
    /// </summary>
    private float scale;
    private GuiSlider[] sliders;
    private GuiSlider[] teamSliders;

    /// <summary>
    /// Created fully transparent in Init; this class only changes its visibility.
    /// </summary>
    private GuiImage victimIndicator;

    public bool Visible
    {
      get
      {
        return enabled;
      }
      set
      {
        // Returning early on an unchanged value avoids walking every element on repeated sets.
        if (enabled == value)
        {
          return;
        }

        enabled = value;
        ShowOrHideGuiElements(enabled);
      }
    }

    /// <summary>
    /// Store the scale before any other call, since all SetElementPosition and SetAbsolutePosition
    /// calls read it.
    /// </summary>
    public void Init(float guiScale)
    {
      scale = guiScale;
      var victimIndicatorParameters = new GuiElementInitParameters
                                      {
                                        TexturePath = "Textures/ggui team 1",
                                        TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0f),
                                        Position = new Vector2(0, 1),
                                        Align = new Vector2(0, 1)
                                      };
      GuiManager.Instance.InitGuiElement(out victimIndicator, victimIndicatorParameters);
    }

    /// <summary>
    /// Destroys the previous rows and builds one slider and label per rating entry that maps to a
    /// live helicopter. Entries without a helicopter are skipped without leaving gaps in the index,
    /// so unused slots collect at the end of the arrays.
    /// </summary>
    public void InitSliders(List<KeyValuePair<int, RatingRecord>> playersRating)
    {
      if (sliders != null)
      {
        foreach (GuiSlider slider in sliders)
        {
          if (slider != null)
          {
            Object.Destroy(slider.gameObject);
          }
        }
      }

      if (names != null)
      {
        foreach (GuiLabel label in names)
        {
          if (label != null)
          {
            Object.Destroy(label.gameObject);
          }
        }
      }

      // Sized to the whole list rather than the built rows, so the length check in
      // UpdateRatingTable still matches when some entries are skipped; HasUnbuiltRows covers
      // players whose helicopter appears later.
      sliders = new GuiSlider[playersRating.Count];
      names = new GuiLabel[playersRating.Count];

      playersSliders = new Dictionary<int, int>();
      int playersToRate = 0;
      Dictionary<int, Helicopter> helicopters = PlayerFactory.GetHelicoptersDictionary();
      Helicopter mineHelicopter = PlayerFactory.GetMineHelicopter();
      foreach (KeyValuePair<int, RatingRecord> playerKeyValuePair in playersRating)
      {
        Helicopter helicopter;
        helicopters.TryGetValue(playerKeyValuePair.Key, out helicopter);
        // Without a local helicopter no row is built at all, because each label's texture depends
        // on comparing against it.
        if (helicopter == null || mineHelicopter == null)
        {
          continue;
        }

        // Init Slider
        Color color = GuiColorManager.GetColorById(helicopter.UserId);
        // Rows use the player's own colour at 0.35 alpha, so the slider track stays faint.
        color.a = 0.35f;
        var gwParameters = new GuiElementInitParameters
                           {
                             TexturePath = "Textures/ggui rating slider",
                             Width = 156,
                             Height = 7,
                             TextuteColor = color,
                           };

        GuiSlider slider;
        GuiManager.Instance.InitGuiElement(out slider, gwParameters);

        // Init Label
        gwParameters = new GuiElementInitParameters
                       {
                         TexturePath = "Textures/ggui player name 1",
                         TextuteColor = new Color(0.5f, 0.5f, 0.5f, 1f),
                         Position = new Vector2(0, 0),
                         Align = new Vector2(0, 1),
                         FontPath = Font.Gost24,
                         TextAnchor = TextAnchor.MiddleLeft,
                         TextPosition = new Vector2(0, 0),
                         TextColor = Color.black
                       };
        // The local player's name plate gets a distinct texture.
        if (helicopter.UserId == mineHelicopter.UserId)
        {
          gwParameters.TexturePath = "Textures/ggui player name on";
        }
        else
        {
          gwParameters.TexturePath = "Textures/ggui player name";
        }

        GuiLabel label;
        GuiManager.Instance.InitGuiElement(out label, gwParameters);

        sliders[playersToRate] = slider;
        names[playersToRate] = label;
        // Add throws on a repeated user id, so playersRating must not contain the same player
        // twice.
        playersSliders.Add(helicopter.UserId, playersToRate);
        label.Text = string.Format("{0}", helicopter.UserName);
        playersToRate++;
      }

      // Team bars are rebuilt together with the rows, so the two stay in step.
      if (IsShowTeams)
      {
        InitTeamSpliders(playersRating);
      }

      // Newly created elements take the current Visible state; otherwise a hidden table would show
      // again after a rebuild.
      ShowOrHideGuiElements(Visible);
    }

    /// <summary>
    /// Destroys the old markers and builds a background image and an arrow for each distinct enemy,
    /// then places them at once so they never show at a default position.
    /// </summary>
    public void UpdateEnemyIndicators(List<Helicopter> enemies)
    {
      if (indicators != null)
      {
        foreach (GuiImage guiImage in indicators)
        {
          if (guiImage != null)
          {
            Object.Destroy(guiImage.gameObject);
          }
        }
      }

      if (indicatorsArrow != null)
      {
        foreach (GuiImage guiImage in indicatorsArrow)
        {
          if (guiImage != null)
          {
            Object.Destroy(guiImage.gameObject);
          }
        }
      }

      enemyIndicators = enemies;
      indicators = new GuiImage[enemyIndicators.Count];
      indicatorsArrow = new GuiImage[enemyIndicators.Count];
      playersIndicators = new Dictionary<int, int>();
      int playersToIndicate = 0;
      foreach (Helicopter enemyHelicopter in enemyIndicators)
      {
        // A repeated enemy keeps its first marker; later copies are skipped and leave null slots
        // at the end of the arrays.
        if (playersIndicators.ContainsKey(enemyHelicopter.UserId))
        {
          continue;
        }
        // Init Indicator
        Color color = GuiColorManager.GetColorById(enemyHelicopter.UserId);
        color.a = 0.35f;
        string texture = "Textures/ggui team 1";
        var color2 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        // In team mode the background texture follows the enemy's team, and its 0.5 alpha is kept
        // only when the enemy is on the local player's team. In free-for-all mode the background
        // is fully transparent, so only the arrow shows.
        if (IsShowTeams)
        {
          texture = enemyHelicopter.PlayerTeam == Team.Team1 ? "Textures/ggui team 1" : "Textures/ggui team 2";
          if (enemyHelicopter.PlayerTeam != PlayerFactory.Instance.PlayerTeam)
          {
            color2.a = 0;
          }
        }
        else
        {
          color2 = new Color(0.5f, 0.5f, 0.5f, 0f);
        }

        var gwParameters = new GuiElementInitParameters
                           {
                             TexturePath = texture,
                             TextuteColor = color2
                           };

        GuiImage image;
        GuiManager.Instance.InitGuiElement(out image, gwParameters);

        // Init Arrow
        gwParameters = new GuiElementInitParameters
                       {
                         TexturePath = "Textures/ggui target",
                         TextuteColor = color
                       };

        GuiImage imageArrow;
        GuiManager.Instance.InitGuiElement(out imageArrow, gwParameters);

        indicators[playersToIndicate] = image;
        indicatorsArrow[playersToIndicate] = imageArrow;
        playersIndicators.Add(enemyHelicopter.UserId, playersToIndicate);
        playersToIndicate++;
      }

      UpdateEnemyIndicatorsPosition();
    }

    /// <summary>
    /// Projects each marker to a point 10 world units above the helicopter body. Markers shrink and
    /// sit lower as distance grows: the factor runs linearly from 1 at distance 0 to 0 at 3000. For
    /// example, at 1500 the factor is 0.5, so the background is raised 16 pixels, the arrow 5, and
    /// both draw at half scale.
    /// </summary>
    public void UpdateEnemyIndicatorsPosition()
    {
      if (indicators == null || enemyIndicators == null)
      {
        return;
      }

      foreach (Helicopter enemyHelicopter in enemyIndicators)
      {
        // Enemies with no model or body keep their previous marker position for this frame.
        if (enemyHelicopter.Model == null || enemyHelicopter.Model.Body == null || !playersIndicators.ContainsKey(enemyHelicopter.UserId))
        {
          continue;
        }

        int playerIndex = playersIndicators[enemyHelicopter.UserId];
        Vector3 worldPosition = enemyHelicopter.Model.Body.position;
        // Distance is measured from Helicopter.MinePosition; beyond 3000 the clamp gives 0, and
        // the markers are drawn at zero scale.
        float distance = Vector3.Distance(Helicopter.MinePosition, enemyHelicopter.Model.Body.position);
        float scaleDistance = Mathf.Clamp01(1.0f - (distance / 3000));
        indicators[playerIndex].SetAbsolutePosition(
          (Vector2)(Camera.main.WorldToScreenPoint(worldPosition + Vector3.up * 10) + Vector3.up * 32 * scaleDistance), scale * scaleDistance);

        indicatorsArrow[playerIndex].SetAbsolutePosition(
          (Vector2)(Camera.main.WorldToScreenPoint(worldPosition + Vector3.up * 10) + Vector3.up * 10 * scaleDistance), scale * scaleDistance);
      }
    }

    /// <summary>
    /// Same rebuild as UpdateEnemyIndicators, but every background uses the team 1 texture at zero
    /// alpha whatever the teams, so only the user-coloured arrows are visible.
    /// </summary>
    public void UpdateEnemyIndicatorsVictim(List<Helicopter> enemies)
    {
      if (indicators != null)
      {
        foreach (GuiImage guiImage in indicators)
        {
          if (guiImage != null)
          {
            Object.Destroy(guiImage.gameObject);
          }
        }
      }

      if (indicatorsArrow != null)
      {
        foreach (GuiImage guiImage in indicatorsArrow)
        {
          if (guiImage != null)
          {
            Object.Destroy(guiImage.gameObject);
          }
        }
      }

      enemyIndicators = enemies;
      indicators = new GuiImage[enemyIndicators.Count];
      indicatorsArrow = new GuiImage[enemyIndicators.Count];
      playersIndicators = new Dictionary<int, int>();
      int playersToIndicate = 0;
      foreach (Helicopter enemyHelicopter in enemyIndicators)
      {
        if (playersIndicators.ContainsKey(enemyHelicopter.UserId))
        {
          continue;
        }
        // Init Indicator
        Color color = GuiColorManager.GetColorById(enemyHelicopter.UserId);
        color.a = 0.35f;
        string texture = "Textures/ggui team 1";
        var color2 = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        color2.a = 0;
        var gwParameters = new GuiElementInitParameters
                           {
                             TexturePath = texture,
                             TextuteColor = color2
                           };

        GuiImage image;
        GuiManager.Instance.InitGuiElement(out image, gwParameters);

        // Init Arrow
        gwParameters = new GuiElementInitParameters
                       {
                         TexturePath = "Textures/ggui target",
                         TextuteColor = color
                       };

        GuiImage imageArrow;
        GuiManager.Instance.InitGuiElement(out imageArrow, gwParameters);

        indicators[playersToIndicate] = image;
        indicatorsArrow[playersToIndicate] = imageArrow;
        playersIndicators.Add(enemyHelicopter.UserId, playersToIndicate);
        playersToIndicate++;
      }

      UpdateEnemyIndicatorsPosition();
    }

    /// <summary>
    /// Rebuilds the rows if the count changed or a rated player has gained a helicopter, then
    /// stacks the rows 38 units apart from the top in list order, so the caller's ordering is the
    /// on-screen ranking. playersToRate counts only placed rows, so players without a row leave no
    /// gap.
    /// </summary>
    public void UpdateRatingTable(List<KeyValuePair<int, RatingRecord>> playersRating)
    {
      if (IsShowTeams)
      {
        UpdateRatingTableWithTeam(playersRating);
        return;
      }

      if (sliders == null || sliders.Length != playersRating.Count || HasUnbuiltRows(playersRating))
      {
        InitSliders(playersRating);
      }

      int playersToRate = 0;
      Helicopter helicopter = PlayerFactory.GetMineHelicopter();
      if (helicopter == null)
      {
        return;
      }
      foreach (KeyValuePair<int, RatingRecord> playerKeyValuePair in playersRating)
      {
        if (!playersSliders.ContainsKey(playerKeyValuePair.Key))
        {
          continue;
        }
        int playerIndex = playersSliders[playerKeyValuePair.Key];
        GuiSlider slider = sliders[playerIndex];
        GuiLabel label = names[playerIndex];
        float offsetX = 0;
        var positionOffset = Vector2.zero;
        positionOffset.y = 10;
        // The local player's row is nudged 2 units right and its text 2 units up, and its slider
        // sits 1 unit lower.
        if (playerKeyValuePair.Key == helicopter.UserId)
        {
          offsetX = 2;
          positionOffset.y += -2;
        }
        positionOffset.x = -25;

        if (playerKeyValuePair.Key == helicopter.UserId)
        {
          slider.SetElementPosition(new Vector2(offsetX + 60, -122 - 38 * playersToRate),
                                    new Vector2(0, 1), scale);
        }
        else
        {
          slider.SetElementPosition(new Vector2(offsetX + 62, -121 - 38 * playersToRate),
                                    new Vector2(0, 1), scale);
        }

        label.SetElementPosition(new Vector2(offsetX + 103, -111 - 38 * playersToRate),
                                 new Vector2(0, 1), scale);
        label.SetLabelPosition(new Vector2(offsetX + positionOffset.x + 38, -126 + positionOffset.y - 38 * playersToRate),
                               new Vector2(0, 1), scale);

        // Maps any rating to a fill between 0 and 1, with 0.5 at rating 0 and mirrored around it.
        // For example, rating 5 gives (2 - 1.2^-5) * 0.5 ≈ 0.80, and rating -5 gives 1.2^-5 * 0.5
        // ≈ 0.20.
        if (playerKeyValuePair.Value.Rating > 0)
        {
          slider.Slider = (2 - Mathf.Pow(1.2f, -playerKeyValuePair.Value.Rating)) * 0.5f;
        }
        else
        {
          slider.Slider = Mathf.Pow(1.2f, playerKeyValuePair.Value.Rating) * 0.5f;
        }

        playersToRate++;
      }
    }

    /// <summary>
    /// Totals the ratings of entries whose key maps to a helicopter on the given team; keys with no
    /// helicopter add nothing.
    /// </summary>
    private static float Sum(IEnumerable<KeyValuePair<int, RatingRecord>> playersRating, Dictionary<int, Helicopter> helicopters, Team team)
    {
      return playersRating
        .Where(kvp => helicopters.ContainsKey(kvp.Key) && helicopters[kvp.Key].PlayerTeam == team)
        .Sum(kvp => kvp.Value.Rating);
    }

    /// <summary>
    /// True when a rated player now has a helicopter but no row. Before the first build, or while
    /// there is no local helicopter, it returns false, because a rebuild then could not add rows
    /// anyway.
    /// </summary>
    private bool HasUnbuiltRows(List<KeyValuePair<int, RatingRecord>> playersRating)
    {
      if (playersSliders == null || PlayerFactory.GetMineHelicopter() == null)
      {
        return false;
      }

      Dictionary<int, Helicopter> helicopters = PlayerFactory.GetHelicoptersDictionary();
      return playersRating.Any(kvp => helicopters.ContainsKey(kvp.Key) && helicopters[kvp.Key] != null &&
                                      !playersSliders.ContainsKey(kvp.Key));
    }

    /// <summary>
    /// Replaces the two team bars, which use their own prefab. Slot 0 is Team1 and slot 1 is Team2,
    /// matching the order of teamsSum. The destroy loop expects both slots to be filled.
    /// </summary>
    private void InitTeamSpliders(List<KeyValuePair<int, RatingRecord>> playersRating)
    {
      if (teamSliders != null)
      {
        foreach (GuiSlider slider in teamSliders)
        {
          Object.Destroy(slider.gameObject);
        }
      }

      teamSliders = new GuiSlider[2];

      GuiSlider slider1;
      var sliderInitParameters = new GuiElementInitParameters
                                 {
                                   TexturePath = "Textures/ggui team line 1",
                                   Width = 190,
                                   Height = 20,
                                   TextuteColor = new Color(1f, 1f, 1f, 1f),
                                 };
      GuiManager.Instance.InitGuiElement(out slider1, sliderInitParameters, "GUI/Prefabs/GuiSlider2Prefab");
      teamSliders[0] = slider1;

      sliderInitParameters = new GuiElementInitParameters
                             {
                               TexturePath = "Textures/ggui team line 2",
                               Width = 190,
                               Height = 20,
                               TextuteColor = new Color(1f, 1f, 1f, 1f),
                             };
      GuiManager.Instance.InitGuiElement(out slider1, sliderInitParameters, "GUI/Prefabs/GuiSlider2Prefab");
      teamSliders[1] = slider1;
    }

    /// <summary>
    /// The null checks are needed because the row arrays can hold empty trailing slots for skipped
    /// players.
    /// </summary>
    private void ShowOrHideGuiElements(bool isShow)
    {
      if (sliders != null)
      {
        foreach (GuiSlider slider in sliders)
        {
          if (slider != null)
          {
            slider.Visible = isShow;
          }
        }
      }

      if (teamSliders != null)
      {
        foreach (GuiSlider slider in teamSliders)
        {
          if (slider != null)
          {
            slider.Visible = isShow;
          }
        }
      }

      if (names != null)
      {
        foreach (GuiLabel label in names)
        {
          if (label != null)
          {
            label.Visible = isShow;
          }
        }
      }

      if (victimIndicator != null)
      {
        victimIndicator.Visible = isShow;
      }
    }

    /// <summary>
    /// Lays rows out in two passes. The first places the leading team, with Team1 winning ties; the
    /// second places the other team. teamPlayer counts the first block and becomes winCount for
    /// placing the second team bar. A player whose team is neither Team1 nor Team2 lands in neither
    /// block.
    /// </summary>
    private void UpdateRatingTableWithTeam(List<KeyValuePair<int, RatingRecord>> playersRating)
    {
      if (sliders == null || sliders.Length != playersRating.Count || HasUnbuiltRows(playersRating))
      {
        InitSliders(playersRating);
      }

      Dictionary<int, Helicopter> helicopters = PlayerFactory.GetHelicoptersDictionary();

      // Team totals decide which block goes on top; index 0 is Team1 and index 1 is Team2.
      var teamsSum = new[]
                     {
                       Sum(playersRating, helicopters, Team.Team1), Sum(playersRating, helicopters, Team.Team2)
                     };

      int playersToRate = 0;
      Helicopter helicopter = PlayerFactory.GetMineHelicopter();
      if (helicopter == null)
      {
        return;
      }
      int teamPlayer = 0;
      foreach (KeyValuePair<int, RatingRecord> playerKeyValuePair in playersRating)
      {
        Helicopter playerHelicopter;
        helicopters.TryGetValue(playerKeyValuePair.Key, out playerHelicopter);
        if (playerHelicopter == null || !playersSliders.ContainsKey(playerKeyValuePair.Key))
        {
          continue;
        }
        if (!(teamsSum[0] >= teamsSum[1] && playerHelicopter.PlayerTeam == Team.Team1 ||
              teamsSum[0] < teamsSum[1] && playerHelicopter.PlayerTeam == Team.Team2))
        {
          continue;
        }

        // Rows in the first block start one 38-unit step lower than in the plain table, leaving
        // the top slot at -121 for the leading team's bar. Unlike the plain table, text has no
        // base 10-unit lift.
        int playerIndex = playersSliders[playerKeyValuePair.Key];
        GuiSlider slider = sliders[playerIndex];
        GuiLabel label = names[playerIndex];
        float offsetX = 0;
        var positionOffset = Vector2.zero;
        if (playerKeyValuePair.Key == helicopter.UserId)
        {
          offsetX = 2;
          positionOffset.y = -2;
        }
        positionOffset.x = -25;

        if (playerKeyValuePair.Key == helicopter.UserId)
        {
          slider.SetElementPosition(new Vector2(offsetX + 60, -122 - 38 * playersToRate - 38),
                                    new Vector2(0, 1), scale);
        }
        else
        {
          slider.SetElementPosition(new Vector2(offsetX + 62, -121 - 38 * playersToRate - 38),
                                    new Vector2(0, 1), scale);
        }

        label.SetElementPosition(new Vector2(offsetX + 103, -111 - 38 * playersToRate - 38),
                                 new Vector2(0, 1), scale);
        label.SetLabelPosition(new Vector2(offsetX + positionOffset.x + 38, -126 + positionOffset.y - 38 * playersToRate - (38)),
                               new Vector2(0, 1), scale);

        if (playerKeyValuePair.Value.Rating > 0)
        {
          slider.Slider = (2 - Mathf.Pow(1.2f, -playerKeyValuePair.Value.Rating)) * 0.5f;
        }
        else
        {
          slider.Slider = Mathf.Pow(1.2f, playerKeyValuePair.Value.Rating) * 0.5f;
        }

        playersToRate++;
        teamPlayer++;
      }

      foreach (KeyValuePair<int, RatingRecord> playerKeyValuePair in playersRating)
      {
        Helicopter playerHelicopter;
        helicopters.TryGetValue(playerKeyValuePair.Key, out playerHelicopter);
        if (playerHelicopter == null || !playersSliders.ContainsKey(playerKeyValuePair.Key))
        {
          continue;
        }
        if (!(teamsSum[0] < teamsSum[1] && playerHelicopter.PlayerTeam == Team.Team1 ||
              teamsSum[0] >= teamsSum[1] && playerHelicopter.PlayerTeam == Team.Team2))
        {
          continue;
        }

        int playerIndex = playersSliders[playerKeyValuePair.Key];
        GuiSlider slider = sliders[playerIndex];
        GuiLabel label = names[playerIndex];
        float offsetX = 0;
        var positionOffset = Vector2.zero;
        if (playerKeyValuePair.Key == helicopter.UserId)
        {
          offsetX = 2;
          positionOffset.y = -2;
        }
        positionOffset.x = -25;

        if (playerKeyValuePair.Key == helicopter.UserId)
        {
          // The second block adds a 46-unit gap for the other team's bar plus one row step. With
          // two leading rows, the bar sits at -121 - 76 - 46 = -243 and the first trailing row at
          // -281.
          slider.SetElementPosition(new Vector2(offsetX + 60, -122 - 38 * playersToRate - 26 - (38) - 20),
                                    new Vector2(0, 1), scale);
        }
        else
        {
          slider.SetElementPosition(new Vector2(offsetX + 62, -121 - 38 * playersToRate - 26 - (38) - 20),
                                    new Vector2(0, 1), scale);
        }
        label.SetElementPosition(new Vector2(offsetX + 103, -111 - 38 * playersToRate - 26 - (38) - 20), new Vector2(0, 1), scale);
        label.SetLabelPosition(new Vector2(offsetX + positionOffset.x + 38, -126 + positionOffset.y - (38) * playersToRate - 26f - 38 - 20f),
                               new Vector2(0, 1), scale);

        if (playerKeyValuePair.Value.Rating > 0)
        {
          slider.Slider = (2 - Mathf.Pow(1.2f, -playerKeyValuePair.Value.Rating)) * 0.5f;
        }
        else
        {
          slider.Slider = Mathf.Pow(1.2f, playerKeyValuePair.Value.Rating) * 0.5f;
        }

        playersToRate++;
      }

      // Team bars are only updated with more than one entry; they exist only if IsShowTeams was
      // set when InitSliders last ran.
      if (playersRating.Count > 1)
      {
        UpdateTeamRatingTable(playersRating, teamPlayer);
      }
    }

    /// <summary>
    /// Places the leading team's bar at the top and the other bar just above the second block, at
    /// -121 - 38 * winCount - 46. Each fill uses the row curve on the team total divided by half
    /// the player count, then adds 0.3.
    /// </summary>
    private void UpdateTeamRatingTable(List<KeyValuePair<int, RatingRecord>> playersRating, int winCount)
    {
      var helicopters = PlayerFactory.GetHelicoptersDictionary();

      var teamsSum = new[]
                     {
                       Sum(playersRating, helicopters, Team.Team1), Sum(playersRating, helicopters, Team.Team2)
                     };

      // For example, with 4 players maxRating is 2; a team total of 2 gives (2 - 1.2^-1) * 0.5 ≈
      // 0.58, plus 0.3 ≈ 0.88, and a total of 0 gives 0.8.
      float maxRating = playersRating.Count * 0.5f;
      if (teamsSum[0] >= teamsSum[1])
      {
        teamSliders[0].SetElementPosition(new Vector2(58, -121),
                                          new Vector2(0, 1), scale);
        if (teamsSum[0] > 0)
        {
          teamSliders[0].Slider = (2 - Mathf.Pow(1.2f, -teamsSum[0] / maxRating)) * 0.5f;
        }
        else
        {
          teamSliders[0].Slider = Mathf.Pow(1.2f, teamsSum[0] / maxRating) * 0.5f;
        }
        teamSliders[0].Slider += 0.3f;

        teamSliders[1].SetElementPosition(new Vector2(58, -121 - 38 * winCount - 26 - 20),
                                          new Vector2(0, 1), scale);
        if (teamsSum[1] > 0)
        {
          teamSliders[1].Slider = (2 - Mathf.Pow(1.2f, -teamsSum[1] / maxRating)) * 0.5f;
        }
        else
        {
          teamSliders[1].Slider = Mathf.Pow(1.2f, teamsSum[1] / maxRating) * 0.5f;
        }
        teamSliders[1].Slider += 0.3f;
      }
      else
      {
        teamSliders[1].SetElementPosition(new Vector2(58, -121),
                                          new Vector2(0, 1), scale);
        if (teamsSum[1] > 0)
        {
          teamSliders[1].Slider = (2 - Mathf.Pow(1.2f, -teamsSum[1] / maxRating)) * 0.5f;
        }
        else
        {
          teamSliders[1].Slider = Mathf.Pow(1.2f, teamsSum[1] / maxRating) * 0.5f;
        }
        teamSliders[1].Slider += 0.3f;

        teamSliders[0].SetElementPosition(new Vector2(58, -121 - 38 * winCount - 26 - 20),
                                          new Vector2(0, 1), scale);
        if (teamsSum[0] > 0)
        {
          teamSliders[0].Slider = (2 - Mathf.Pow(1.2f, -teamsSum[0] / maxRating)) * 0.5f;
        }
        else
        {
          teamSliders[0].Slider = Mathf.Pow(1.2f, teamsSum[0] / maxRating) * 0.5f;
        }
        teamSliders[0].Slider += 0.3f;
      }
    }
  }
}
