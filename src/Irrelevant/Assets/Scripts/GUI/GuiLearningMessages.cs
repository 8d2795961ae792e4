/*
 * Shows one tutorial hint at a time, chosen by LearningMessageType: a localized line of text,
 * drawn as a label plus an offset shadow label, and for some types one or two picture elements.
 * Every element is created through GuiManager.Instance.InitGuiElement and kept in the labels and
 * images arrays, the only state that changes between calls. ShowMessage first destroys what the
 * previous call left in those arrays, then calls the matching Show method, which fills them again.
 * Most text passes through the ShowSimpleText overloads, which fill in position, anchor, colors
 * and font before ShowText builds the two labels.
 */
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;
using Localization = Assets.Scripts.Localization;

namespace Irrelevant.Assets.Scripts.GUI
{
    /// <summary>
    /// A plain class rather than a component: the GUI objects it shows are separate game objects
    /// that it tracks in its arrays and destroys itself.
    /// </summary>
    class GuiLearningMessages
    {
        /// <summary>
        /// Pictures created by the last ShowMessage call, or null when the last hint had none or
        /// after DisableElements.
        /// </summary>
        private GuiImage[] images;
        /// <summary>
        /// Text and shadow label pair from the last ShowText call; index 0 is the text and index 1
        /// its shadow.
        /// </summary>
        private GuiLabel[] labels;
        /// <summary>
        /// Tutorial text is black with a light grey shadow, not the white-on-black defaults used by
        /// the shorter ShowSimpleText overloads.
        /// </summary>
        private Color learningTextColor = Color.black;
        private Color learningShadowColor = new Color(0.7f, 0.7f, 0.7f);

        public GuiLearningMessages()
        {
        }

        public void Init(float guiScale)
        {
        }

        /// <summary>
        /// Calling it again replaces the current hint. A type not listed in the switch still clears
        /// the old hint and leaves nothing shown.
        /// </summary>
        public void ShowMessage(LearningMessageType type)
        {
            // Must come first: each Show method overwrites the arrays, so without this the
            // previous hint's objects would lose their only reference and stay on screen.
            DisableElements();
            switch (type)
            {
                case LearningMessageType.Moving:
                    ShowMoving();
                    break;
                case LearningMessageType.Altitude:
                    ShowAltitude();
                    break;
                case LearningMessageType.Bullets:
                    ShowBullets();
                    break;
                case LearningMessageType.Missiles:
                    ShowMissiles();
                    break;
                case LearningMessageType.FireButton:
                    ShowFireButton();
                    break;
                case LearningMessageType.BulletEnemy:
                    ShowBulletEnemy();
                    break;
                case LearningMessageType.MissileEnemy:
                    ShowMissileEnemy();
                    break;
                case LearningMessageType.AutoAimEnemy:
                    ShowAutoAimEnemy();
                    break;
                case LearningMessageType.Health:
                    ShowHealth();
                    break;
                case LearningMessageType.Calibrate:
                    ShowCalibrate();
                    break;
            }
        }

        /// <summary>
        /// Removes the current hint and sets both arrays to null, so a second call in a row does
        /// nothing and the Show methods start from empty arrays.
        /// </summary>
        private void DisableElements()
        {
            if (labels != null) {
                foreach (var l in labels) {
                    // Destroys the whole game object behind each element rather than only hiding
                    // it; Unity completes the destroy at the end of the current frame.
                    GameObject.Destroy(l.gameObject);
                }
                labels = null;
            }
            if (images != null) {
                foreach (var i in images) {
                    GameObject.Destroy(i.gameObject);
                }
                images = null;
            }
        }
        /// <summary>
        /// Text anchored upper left at (-125, -125) with one picture. The Altitude hint uses the
        /// same text placement with two pictures.
        /// </summary>
        private void ShowMoving()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningAccelerometr), new Vector2(-125, -125), TextAnchor.UpperLeft, learningTextColor, learningShadowColor);

            // One slot per picture this hint creates; the array size has to match the indices
            // filled below.
            images = new GuiImage[1];
            GuiImage image;

            GuiElementInitParameters imgParams = new GuiElementInitParameters
                    {
                TexturePath = "Objects/Missions/Textures/1 study",
                        TextuteColor = new Color(1, 1, 1, 1),
                        Position = new Vector2(-230, -160),
                        Align = new Vector2(0.5f, 1),
                };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[0] = image;
        }
        /// <summary>
        /// The enemy hints share the default text placement and the "4 study" picture, and differ
        /// only in where the picture sits: (-55, 150) here, (-190, 180) for bullet enemies and
        /// (-85, 305) for missile enemies.
        /// </summary>
        private void ShowAutoAimEnemy()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningAutoAimEnemy), learningTextColor, learningShadowColor);

            images = new GuiImage[1];
            GuiImage image;

            GuiElementInitParameters imgParams = new GuiElementInitParameters
            {
                TexturePath = "Objects/Missions/Textures/4 study",
                TextuteColor = new Color(1, 1, 1, 1),
                Position = new Vector2(-55, 150),
                Align = new Vector2(1, 0),
            };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[0] = image;
        }
        private void ShowBulletEnemy()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningBulletEnemy), learningTextColor, learningShadowColor);

            images = new GuiImage[1];
            GuiImage image;

            GuiElementInitParameters imgParams = new GuiElementInitParameters
            {
                TexturePath = "Objects/Missions/Textures/4 study",
                TextuteColor = new Color(1, 1, 1, 1),
                Position = new Vector2(-190, 180),
                Align = new Vector2(1, 0),
            };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[0] = image;
        }
        private void ShowMissileEnemy()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningMissileEnemy), learningTextColor, learningShadowColor);

            images = new GuiImage[1];
            GuiImage image;

            GuiElementInitParameters imgParams = new GuiElementInitParameters
            {
                TexturePath = "Objects/Missions/Textures/4 study",
                TextuteColor = new Color(1, 1, 1, 1),
                Position = new Vector2(-85, 305),
                Align = new Vector2(1, 0),
            };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[0] = image;
        }
        /// <summary>
        /// Bullets, Missiles and Health are text-only hints at (0, -150) upper center, so images
        /// stays null after DisableElements.
        /// </summary>
        private void ShowBullets()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningBullets), new Vector2(0, -150), TextAnchor.UpperCenter, learningTextColor, learningShadowColor);
        }
        private void ShowMissiles()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningMissiles), new Vector2(0, -150), TextAnchor.UpperCenter, learningTextColor, learningShadowColor);
        }
        /// <summary>
        /// Screen for the Calibrate hint: the notice uses the Gost36 font, placed much lower at (0,
        /// -550), over two centred pictures.
        /// </summary>
        private void ShowCalibrate()
        {
            ShowText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.CalibrationNotice), new Vector2(0, -550), TextAnchor.UpperCenter, Font.Gost36, learningTextColor, learningShadowColor);

            // Two pictures, filled in reverse index order: slot 1 gets the line background, then
            // slot 0 gets the level picture.
            images = new GuiImage[2];
            GuiImage image;

            GuiElementInitParameters imgParams = new GuiElementInitParameters
            {
                TexturePath = "GUI/Textures/Menu3/MenuUpgradeLineBack",
                        TextuteColor = new Color(1, 1, 1, 1),
                        Position = new Vector2(0, 0),
                        Align = new Vector2(0.5f, 0.5f),
                        ZPosition = 0,
                };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[1] = image;

            // Picture for the level in GuiMenuLoadingLevel.LevelToLoad, as resolved by
            // LevelHelper.TexturePath. The 0.5 tint keeps the RGB channels at half and the alpha
            // full.
            imgParams = new GuiElementInitParameters
            {
                TexturePath = LevelHelper.TexturePath(GuiMenuLoadingLevel.LevelToLoad),
                        TextuteColor = new Color(0.5f, 0.5f, 0.5f, 1),
                        Position = new Vector2(0, 0),
                        Align = new Vector2(0.5f, 0.5f),
                        ZPosition = 0,
                };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[0] = image;
        }
        /// <summary>
        /// Shows both enemy pictures at once, reusing the positions of the missile-enemy hint (-85,
        /// 305) and the bullet-enemy hint (-190, 180), with the text at its default place.
        /// </summary>
        private void ShowFireButton()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningFireButton), learningTextColor, learningShadowColor);
            images = new GuiImage[2];
            GuiImage image;

            GuiElementInitParameters imgParams = new GuiElementInitParameters
            {
                TexturePath = "Objects/Missions/Textures/4 study",
                        TextuteColor = new Color(1, 1, 1, 1),
                        Position = new Vector2(-85, 305),
                        Align = new Vector2(1, 0),
                };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[0] = image;

            imgParams = new GuiElementInitParameters
            {
                TexturePath = "Objects/Missions/Textures/4 study",
                        TextuteColor = new Color(1, 1, 1, 1),
                        Position = new Vector2(-190, 180),
                        Align = new Vector2(1, 0),
                };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[1] = image;
        }
        private void ShowHealth()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningHealth), new Vector2(0, -150), TextAnchor.UpperCenter, learningTextColor, learningShadowColor);
        }
        /// <summary>
        /// Joystick text at the same upper-left spot as the Moving hint, with two pictures side by
        /// side: "2 study" at x -290 and "3 study" at x -190.
        /// </summary>
        private void ShowAltitude()
        {
            ShowSimpleText(Localization.LocalizationManager.ToLocalizedString(Localization.LocalizationKey.LearningJoystick), new Vector2(-125, -125), TextAnchor.UpperLeft, learningTextColor, learningShadowColor);

            images = new GuiImage[2];
            GuiImage image;

            GuiElementInitParameters imgParams = new GuiElementInitParameters
            {
                TexturePath = "Objects/Missions/Textures/2 study",
                        TextuteColor = new Color(1, 1, 1, 1),
                        Position = new Vector2(-290, -140),
                        Align = new Vector2(0.5f, 1),
                };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[0] = image;

            imgParams = new GuiElementInitParameters
            {
                TexturePath = "Objects/Missions/Textures/3 study",
                        TextuteColor = new Color(1, 1, 1, 1),
                        Position = new Vector2(-190, -136),
                        Align = new Vector2(0.5f, 1),
                };
            GuiManager.Instance.InitGuiElement(out image, imgParams);
            images[1] = image;
        }
        /// <summary>
        /// Shortest overload, chained down to ShowText: text at (0, -160), anchored upper center,
        /// white on a black shadow, in Gost24.
        /// </summary>
        private void ShowSimpleText(string text)
        {
            ShowSimpleText(text, new Vector2(0, -160), TextAnchor.UpperCenter);
        }
        /// <summary>
        /// Default spot (0, -160) upper center with caller-chosen colors; the tutorial hints pass
        /// their black and grey fields here.
        /// </summary>
        private void ShowSimpleText(string text, Color textColor, Color shadowColor)
        {
            ShowSimpleText(text, new Vector2(0, -160), TextAnchor.UpperCenter, textColor, shadowColor);
        }
        /// <summary>
        /// Caller-chosen placement with the default white text on a black shadow.
        /// </summary>
        private void ShowSimpleText(string text, Vector2 textPosition, TextAnchor anchor)
        {
            ShowSimpleText(text, textPosition, anchor, Color.white, Color.black);
        }
        /// <summary>
        /// Every ShowSimpleText path ends here and fixes the font to Gost24; only ShowCalibrate
        /// calls ShowText directly, to use a different font.
        /// </summary>
        private void ShowSimpleText(string text, Vector2 textPosition, TextAnchor anchor, Color textColor, Color shadowColor)
        {
            ShowText(text, textPosition, anchor, Font.Gost24, textColor, shadowColor);
        }
        /// <summary>
        /// Builds a drop-shadow effect from two labels with the same text, font and anchor. The
        /// shadow sits one unit right and one unit down, so text at (0, -160) gets its shadow at
        /// (1, -161).
        /// </summary>
        private void ShowText(string text, Vector2 textPosition, TextAnchor anchor, string fontPath, Color textColor, Color shadowColor)
        {

            // Replaces the labels array without destroying the old one, so callers rely on
            // ShowMessage having run DisableElements first.
            labels = new GuiLabel[2];
            GuiLabel label;
            // The label background texture is tinted with zero alpha, so only the text is visible.
            GuiElementInitParameters labelParams = new GuiElementInitParameters
            {
                TexturePath = "Textures/ggui player name",
                TextuteColor = new Color(0, 0, 0, 0),
                Position = new Vector2(0, 0),
                Align = new Vector2(0.5f, 1),
                FontPath = fontPath,
                TextAnchor = anchor,
                TextPosition = textPosition,
                TextColor = textColor,
                ZPosition = 1,
            };
            GuiManager.Instance.InitGuiElement(out label, labelParams);
            labels[0] = label;
            // The text is set after InitGuiElement returns, because the init parameters carry no
            // text field.
            labels[0].Text = text;

            labelParams = new GuiElementInitParameters
            {
                TexturePath = "Textures/ggui player name",
                TextuteColor = new Color(0, 0, 0, 0),
                Position = new Vector2(0, 0),
                Align = new Vector2(0.5f, 1),
                FontPath = fontPath,
                TextAnchor = anchor,
                TextPosition = textPosition + new Vector2(1, -1),
                TextColor = shadowColor,
                ZPosition = 0,
            };
            GuiManager.Instance.InitGuiElement(out label, labelParams);
            labels[1] = label;
            labels[1].Text = text;
        }
    }
}
