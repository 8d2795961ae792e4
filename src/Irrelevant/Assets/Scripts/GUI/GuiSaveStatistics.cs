/*
 * Shows a three-row panel of rescue counts (in fire, in helicopter, saved) and a separate progress
 * slider. Init creates the slider hidden, and ShowSaveSlider and SetSaveSlider drive it on their
 * own. The label rows are created on the first SetSaveStatistics call and take the current Visible
 * state. Visible affects only those labels, and DisableSaveStatistics destroys them.
 */
#region

using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

#endregion

namespace Irrelevant.Assets.Scripts.GUI
{
  internal class GuiSaveStatistics
  {
    private bool enabled = true;
    private GuiLabel[] names;
    private GuiLabel[] points;
    private GuiSlider slider;

    public bool Visible
    {
      get
      {
        return enabled;
      }

      set
      {
        if (enabled == value)
        {
          return;
        }

        enabled = value;
        ShowOrHideGuiElements(enabled);
      }
    }

    /// <summary>
    /// Destroys the label objects only; the slider is left in place.
    /// </summary>
    public void DisableSaveStatistics()
    {
      if (names != null)
      {
        foreach (GuiLabel label in names)
        {
          Object.Destroy(label.gameObject);
        }
      }
      if (points != null)
      {
        foreach (GuiLabel label in points)
        {
          Object.Destroy(label.gameObject);
        }
      }
    }

    /// <summary>
    /// Creates the slider centred near the bottom with a green half-transparent tint. It stays
    /// hidden until ShowSaveSlider(true).
    /// </summary>
    public void Init(float guiScale)
    {
      // Init Slider
      var gwParameters = new GuiElementInitParameters
                         {
                           TexturePath = "Textures/ggui rating slider",
                           Align = new Vector2(0.5f, 0f),
                           Position = new Vector2(-25f, 50f),
                           Width = 150,
                           Height = 15,
                           TextuteColor = new Color(0.2f, 1f, 0.2f, 0.5f),
                         };

      GuiManager.Instance.InitGuiElement(out slider, gwParameters);
      slider.Visible = false;
    }

    /// <summary>
    /// Does nothing before Init has created the slider.
    /// </summary>
    public void SetSaveSlider(float sliderPercentage)
    {
      if (slider != null)
      {
        slider.Slider = sliderPercentage;
      }
    }

    /// <summary>
    /// Builds the rows on first use and applies the current visibility so they match Visible. The
    /// index order 0, 1, 2 matches the labels set in InitRatings.
    /// </summary>
    public void SetSaveStatistics(int inFire, int inHelicopter, int saved)
    {
      if (names == null || points == null)
      {
        InitRatings();
        ShowOrHideGuiElements(enabled);
      }

      points[0].Text = inFire.ToString();
      points[1].Text = inHelicopter.ToString();
      points[2].Text = saved.ToString();
    }

    public void ShowSaveSlider(bool isShow)
    {
      if (slider != null)
      {
        slider.Visible = isShow;
      }
    }

    /// <summary>
    /// Each row is a name label and a value label sharing one position, 30 units apart. The value
    /// label's plate is fully transparent, so its text appears at x 170 with no background.
    /// </summary>
    private void InitRatings()
    {
      names = new GuiLabel[3];
      points = new GuiLabel[3];

      for (int i = 0; i < names.Length; i++)
      {
        // Init Player Name
        GuiLabel label;
        var gwParameters = new GuiElementInitParameters
                           {
                             TexturePath = "Textures/ggui player name",
                             TextuteColor = new Color(0.5f, 0.5f, 0.5f, 1f),
                             Position = new Vector2(103f, -111 - 30 * i),
                             Align = new Vector2(0f, 1f),
                             FontPath = Font.Gost24,
                             TextAnchor = TextAnchor.LowerLeft,
                             TextPosition = new Vector2(18, -126 - (30) * i),
                             TextColor = Color.black,
                           };

        GuiManager.Instance.InitGuiElement(out label, gwParameters);
        names[i] = label;

        // Init Points
        gwParameters = new GuiElementInitParameters
                       {
                         TexturePath = "Textures/ggui player name",
                         TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0f),
                         Position = new Vector2(103f, -111 - 30 * i),
                         Align = new Vector2(0f, 1f),
                         FontPath = Font.Gost24,
                         TextAnchor = TextAnchor.LowerCenter,
                         TextPosition = new Vector2(170, -126 - (30) * i),
                         TextColor = Color.black,
                       };

        GuiManager.Instance.InitGuiElement(out label, gwParameters);

        points[i] = label;
      }

      names[0].Text = "In fire";
      names[1].Text = "In helicopter";
      names[2].Text = "Saved";
    }

    /// <summary>
    /// Only the labels are toggled; the slider keeps its own visibility from ShowSaveSlider.
    /// </summary>
    private void ShowOrHideGuiElements(bool isShow)
    {
      if (points != null)
      {
        foreach (GuiLabel label in points)
        {
          if (label != null)
          {
            label.Visible = isShow;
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
    }
  }
}
