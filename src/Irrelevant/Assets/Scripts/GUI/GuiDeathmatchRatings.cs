/*
 * Shows a two-row deathmatch score panel anchored to the top-left of the screen, each row pairing
 * a name label with a points label. The four labels are built by the first SetRatings call, whose
 * isFrags flag fixes their layout and text from then on; later calls only rewrite the two point
 * values. Visible shows or hides whatever labels exist, and DisableRatings destroys their objects.
 */
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI
{
    internal class GuiDeathmatchRatings
    {
        /// <summary>
        /// Index 0 holds the self row and index 1 the enemy row, matching the order of SetRatings'
        /// arguments.
        /// </summary>
        private GuiLabel[] names;
        private GuiLabel[] points;
        private bool enabled = true;
        public bool Visible
        {
            get { return enabled; }
            // Acts only on a change; labels not yet created are skipped, and InitRatings does not
            // reapply this flag to the labels it creates.
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    ShowOrHideGuiElements(enabled);
                }
            }
        }


        public void DisableRatings()
        {
            if (names != null)
            {
                foreach (var nameLabel in names)
                {
                    // Only the label objects are destroyed; both arrays keep their references.
                    Object.Destroy(nameLabel.gameObject);
                }
            }

            if (points != null)
            {
                foreach (var pointLabel in points)
                {
                    Object.Destroy(pointLabel.gameObject);
                }
            }
        }

        public void Init(float guiScale)
        {
        }

        public void SetRatings(int selfPoints, int enemyPoints, bool isFrags = false)
        {
            // Labels are built once, so isFrags is read only on the first call.
            if (names == null || points == null)
            {
                InitRatings(isFrags);
            }

            points[0].Text = selfPoints.ToString();
            points[1].Text = enemyPoints.ToString();
        }

        private void InitRatings(bool isFrags)
        {
            names = new GuiLabel[2];
            points = new GuiLabel[2];

            GuiLabel label;
            // Rows sit at y -111 and -141 from the top, with each text 15 units below its
            // background; names start at x 18 and points are centred at x 170.
            GuiElementInitParameters initParameters = new GuiElementInitParameters
            {
                TexturePath = "Textures/ggui player name",
                TextuteColor = new Color(0.5f, 0.5f, 0.5f, 1f),
                Position = new Vector2(103, -111f),
                Align = new Vector2(0f, 1f),
                FontPath = Font.Gost24,
                TextAnchor = TextAnchor.LowerLeft,
                TextPosition = new Vector2(18, -126f),
                TextColor = Color.black
            };
            GuiManager.Instance.InitGuiElement(out label, initParameters);
            names[0] = label;

            // In frags mode the second row's name background and text are fully transparent, as is
            // the second points text below, so only the first row shows.
            initParameters = new GuiElementInitParameters
            {
                TexturePath = "Textures/ggui player name",
                TextuteColor = new Color(0.5f, 0.5f, 0.5f, isFrags ? 0.0f : 1f),
                Position = new Vector2(103, -141f),
                Align = new Vector2(0f, 1f),
                FontPath = Font.Gost24,
                TextAnchor = TextAnchor.LowerLeft,
                TextPosition = new Vector2(18, -156),
                TextColor = isFrags ? new Color(0.0f,0.0f,0.0f,0.0f) : Color.black
            };
            GuiManager.Instance.InitGuiElement(out label, initParameters);
            names[1] = label;

            // Point labels use the name texture with zero alpha, so only their text is drawn.
            initParameters = new GuiElementInitParameters
            {
                TexturePath = "Textures/ggui player name",
                TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0f),
                Position = new Vector2(103, -111f),
                Align = new Vector2(0f, 1f),
                FontPath = Font.Gost24,
                TextAnchor = TextAnchor.LowerCenter,
                TextPosition = new Vector2(170, -126f),
                TextColor = Color.black
            };
            GuiManager.Instance.InitGuiElement(out label, initParameters);
            points[0] = label;

            initParameters = new GuiElementInitParameters
            {
                TexturePath = "Textures/ggui player name",
                TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0f),
                Position = new Vector2(103, -141f),
                Align = new Vector2(0f, 1f),
                FontPath = Font.Gost24,
                TextAnchor = TextAnchor.LowerCenter,
                TextPosition = new Vector2(170, -156),
                TextColor = isFrags ? new Color(0.0f, 0.0f, 0.0f, 0.0f) : Color.black
            };
            GuiManager.Instance.InitGuiElement(out label, initParameters);
            points[1] = label;


            // The first row reads as frags in frags mode and otherwise as the player; the second
            // row is always labelled as the computer.
            names[0].Text = isFrags ? LocalizationManager.ToLocalizedString(LocalizationKey.MissionCombatFrags) : LocalizationManager.ToLocalizedString(LocalizationKey.MissionCombatPlayer);
            names[1].Text = LocalizationManager.ToLocalizedString(LocalizationKey.MissionCombatComputer);
        }

        private void ShowOrHideGuiElements(bool isShow)
        {
            if (points != null)
            {
                foreach (var pointLabel in points)
                {
                    if (pointLabel != null)
                    {
                        pointLabel.Visible = isShow;
                    }
                }
            }

            if (names != null)
            {
                foreach (var nameLabel in names)
                {
                    if (nameLabel != null)
                    {
                        nameLabel.Visible = isShow;
                    }
                }
            }
        }
    }
}
