/*
 * Settings passed to a GUI element's Init, covering texture, layout, label text and slider size.
 * The constructor sets texture colour to half-alpha gray and ZPosition to 1; every other property
 * starts at its type default.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.GUI.Elements
{
    public class GuiElementInitParameters
    {
        public GuiElementInitParameters()
        {
            TextuteColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            ZPosition = 1;
        }
        public Vector2 Align { get; set; }
        public string FontPath { get; set; }
        public float Height { get; set; }
        public Vector2 Position { get; set; }
        public float Scale { get; set; }
        public TextAnchor TextAnchor { get; set; }
        public Color TextColor { get; set; }
        public Vector2 TextPosition { get; set; }
        public string TexturePath { get; set; }
        public Color TextuteColor { get; set; }
        public float Width { get; set; }
        public float ZPosition { get; set; }
    }
}
