// Part of the plain stand-in for the Unity engine (which can't be had here): the immediate-mode GUI,
// the GUIText and GUITexture elements and fonts. Nothing is rendered: each frame keeps a record of
// what was drawn (kind, rect in GUI pixels from the top left, text or texture name), which the start
// program prints and clicks on. Text is measured with a fixed width per character.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
    /// <summary>
    /// Keeps Unity's immediate-mode calls but draws nothing: in calls that BeginCall marks as
    /// repaint, controls append what they show to a per-frame list, and EndFrame adds each enabled
    /// GUIElement and publishes the list as LastFrame. In any call, controls read Event.current and
    /// the press position from Input to report clicks, typing and slider drags. BeginGroup and
    /// BeginScrollView only push an offset that later rects add, without the clipping Unity does. A
    /// scroll view returns its scroll position unchanged.
    /// </summary>
    public static class GUI
    {
        private static readonly List<Vector2> groupOffsets = new List<Vector2>();

        private static List<DrawnElement> drawing = new List<DrawnElement>();

        private static bool recording;

        private static string nextControlName;

        private static string focusedControl;

        private static Rect? focusedField;

        private static GUISkin skinValue;

        private static GUISkin defaultSkin;

        internal static List<DrawnElement> LastFrame = new List<DrawnElement>();

        public static Color color = Color.white;

        public static bool enabled = true;

        public static GUISkin skin
        {
            get
            {
                if (skinValue == null)
                {
                    if (defaultSkin == null)
                    {
                        defaultSkin = new GUISkin();
                    }
                    return defaultSkin;
                }
                return skinValue;
            }
            set { skinValue = value; }
        }

        internal static void BeginFrame()
        {
            drawing = new List<DrawnElement>();
        }

        internal static void BeginCall(bool repaint)
        {
            recording = repaint;
            groupOffsets.Clear();
            skinValue = null;
            color = Color.white;
            enabled = true;
            nextControlName = null;
        }

        internal static void EndFrame()
        {
            foreach (var element in Object.FindObjectsOfType(typeof (GUIElement)).Cast<GUIElement>())
            {
                if (element.enabled)
                {
                    drawing.Add(element.Drawn());
                }
            }
            LastFrame = drawing;
            recording = false;
        }

        private static Vector2 Offset
        {
            get { return groupOffsets.Count == 0 ? Vector2.zero : groupOffsets[groupOffsets.Count - 1]; }
        }

        private static Rect ToScreen(Rect position)
        {
            var offset = Offset;
            return new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
        }

        private static void Record(string kind, Rect position, string text)
        {
            if (recording)
            {
                drawing.Add(new DrawnElement(kind, ToScreen(position), text));
            }
        }

        private static bool MouseIn(Rect position, Vector2 point)
        {
            return ToScreen(position).Contains(point);
        }

        public static void BeginGroup(Rect position)
        {
            var offset = Offset;
            groupOffsets.Add(new Vector2(offset.x + position.x, offset.y + position.y));
        }

        public static void EndGroup()
        {
            if (groupOffsets.Count > 0)
            {
                groupOffsets.RemoveAt(groupOffsets.Count - 1);
            }
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            var offset = Offset;
            groupOffsets.Add(new Vector2(offset.x + position.x - scrollPosition.x, offset.y + position.y - scrollPosition.y));
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            EndGroup();
        }

        /// <summary>True when the mouse is released over the rect it was pressed on, as a click.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", position, text);
            var current = Event.current;
            if (current == null || current.type != EventType.MouseUp || !enabled)
            {
                return false;
            }
            if (MouseIn(position, current.mousePosition) && MouseIn(position, Input.PressPosition))
            {
                current.Use();
                return true;
            }
            return false;
        }

        public static bool Button(Rect position, string text)
        {
            return Button(position, text, skin.button);
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            return Button(position, content.text, style);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("texture", position, image == null ? string.Empty : image.name);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            DrawTexture(position, image);
        }

        public static void Label(Rect position, GUIContent content, GUIStyle style)
        {
            Label(position, content == null ? string.Empty : content.text, style);
        }

        /// <summary>Recorded where its text shows: the text's own size, placed in the rect as the style aligns it.</summary>
        public static void Label(Rect position, string text, GUIStyle style)
        {
            // Alignment picks the recorded spot. MiddleCenter (4) gives column 1 and row 1, so 40
            // by 20 text in a 100 by 50 rect is recorded 30 right and 15 down, while UpperLeft
            // keeps the rect's corner.
            if (!recording)
            {
                return;
            }
            style = style ?? skin.label;
            var size = style.CalcSize(new GUIContent(text));
            size.x = Mathf.Min(size.x, Mathf.Abs(position.width));
            size.y = Mathf.Min(size.y, Mathf.Abs(position.height));
            int column = (int) style.alignment % 3;
            int row = (int) style.alignment / 3;
            Record("label", new Rect(position.x + (position.width - size.x) * column / 2f, position.y + (position.height - size.y) * row / 2f, size.x, size.y), text);
        }

        public static void Label(Rect position, string text)
        {
            Label(position, text, skin.label);
        }

        public static void SetNextControlName(string name)
        {
            nextControlName = name;
        }

        public static void FocusControl(string name)
        {
            focusedControl = name;
        }

        /// <summary>The focused field takes the text typed this frame; Backspace removes the last character.</summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            string name = nextControlName;
            nextControlName = null;
            text = text ?? string.Empty;
            Record("textfield", position, text);
            var current = Event.current;
            if (current == null)
            {
                return text;
            }
            if (current.type == EventType.MouseDown && MouseIn(position, current.mousePosition))
            {
                focusedField = ToScreen(position);
                focusedControl = name;
            }
            // In Unity a field takes keys only after a click or FocusControl. Here a field is also
            // focused when nothing has been focused yet and the last frame showed at most one text
            // field.
            bool focused = (name != null && name == focusedControl)
                || (focusedField.HasValue && focusedField.Value == ToScreen(position))
                || (focusedControl == null && !focusedField.HasValue && LastFrame.Count(e => e.Kind == "textfield") <= 1);
            if (focused && current.type == EventType.KeyDown)
            {
                if (current.keyCode == KeyCode.Backspace && text.Length > 0)
                {
                    text = text.Substring(0, text.Length - 1);
                }
                else if (current.typed != null)
                {
                    text += current.typed;
                }
                if (text.Length > maxLength)
                {
                    text = text.Substring(0, maxLength);
                }
                current.Use();
            }
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            Record("slider", position, value.ToString("0.##", CultureInfo.InvariantCulture));
            var current = Event.current;
            // The value follows the pointer only while it is inside the rect, whereas Unity keeps
            // dragging a grabbed slider anywhere. For example, a 200-wide rect at x 100 running
            // from 0 to 10 gives 2.5 for a pointer at x 150.
            if (current != null && (current.type == EventType.MouseDown || current.type == EventType.MouseDrag) && MouseIn(position, current.mousePosition) && position.width > 0)
            {
                float share = Mathf.Clamp01((current.mousePosition.x - ToScreen(position).x) / position.width);
                value = leftValue + share * (rightValue - leftValue);
                current.Use();
            }
            return value;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            return HorizontalSlider(position, value, leftValue, rightValue, skin.horizontalSlider, skin.horizontalSliderThumb);
        }
    }

    /// <summary>One thing drawn in a frame, in GUI pixels from the top left.</summary>
    public sealed class DrawnElement
    {
        public readonly string Kind;

        public readonly Rect Rect;

        public readonly string Text;

        public DrawnElement(string kind, Rect rect, string text)
        {
            Kind = kind;
            Rect = rect;
            Text = text ?? string.Empty;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} [{1:0},{2:0} {3:0}x{4:0}] {5}", Kind, Rect.x, Rect.y, Rect.width, Rect.height, Text.Replace("\n", "\\n"));
        }
    }

    public enum ScaleMode
    {
        StretchToFill = 0,
        ScaleAndCrop = 1,
        ScaleToFit = 2
    }

    public class GUIContent
    {
        public string text;

        public Texture image;

        public GUIContent()
        {
            text = string.Empty;
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public GUIContent(Texture image)
        {
            this.image = image;
        }

        public GUIContent(string text, Texture image)
        {
            this.text = text;
            this.image = image;
        }

        public static GUIContent none
        {
            get { return new GUIContent(); }
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;

        public Color textColor = Color.black;
    }

    public class RectOffset
    {
        public int left;

        public int right;

        public int top;

        public int bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int horizontal
        {
            get { return left + right; }
        }

        public int vertical
        {
            get { return top + bottom; }
        }
    }

    public class GUIStyle
    {
        public string name = string.Empty;

        public GUIStyleState normal = new GUIStyleState();

        public GUIStyleState hover = new GUIStyleState();

        public GUIStyleState active = new GUIStyleState();

        public GUIStyleState focused = new GUIStyleState();

        public TextAnchor alignment;

        public float fixedHeight;

        public float fixedWidth;

        public ImagePosition imagePosition;

        public RectOffset padding = new RectOffset();

        public RectOffset margin = new RectOffset();

        public Font font;

        public int fontSize;

        public FontStyle fontStyle;

        public bool wordWrap;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            if (other == null)
            {
                return;
            }
            name = other.name;
            normal = Copy(other.normal);
            hover = Copy(other.hover);
            active = Copy(other.active);
            focused = Copy(other.focused);
            alignment = other.alignment;
            fixedHeight = other.fixedHeight;
            fixedWidth = other.fixedWidth;
            imagePosition = other.imagePosition;
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
            font = other.font;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            wordWrap = other.wordWrap;
        }

        private static GUIStyleState Copy(GUIStyleState state)
        {
            return new GUIStyleState {background = state.background, textColor = state.textColor};
        }

        public static GUIStyle none
        {
            get { return new GUIStyle {name = "none"}; }
        }

        public static implicit operator GUIStyle(string str)
        {
            return GUI.skin.GetStyle(str);
        }

        /// <summary>
        /// Every character is half the font size wide and a line is 1.2 times the font size tall,
        /// with size 14 when neither fontSize nor font sets one, so "Play" measures 28 by 16.8 plus
        /// padding.
        /// </summary>
        private float CharWidth
        {
            get { return (fontSize > 0 ? fontSize : (font != null ? font.fontSize : 14)) * 0.5f; }
        }

        private float LineHeight
        {
            get { return (fontSize > 0 ? fontSize : (font != null ? font.fontSize : 14)) * 1.2f; }
        }

        public Vector2 CalcSize(GUIContent content)
        {
            var lines = (content.text ?? string.Empty).Split('\n');
            float width = lines.Max(l => l.Length) * CharWidth + padding.horizontal;
            float height = lines.Length * LineHeight + padding.vertical;
            return new Vector2(fixedWidth > 0 ? fixedWidth : width, fixedHeight > 0 ? fixedHeight : height);
        }

        public float CalcHeight(GUIContent content, float width)
        {
            if (fixedHeight > 0)
            {
                return fixedHeight;
            }
            // Wraps by character count rather than at words as Unity does. At 7 pixels per
            // character a 100-wide style fits 14 characters, so 30 characters take 3 lines.
            int perLine = Math.Max(1, (int) ((width - padding.horizontal) / CharWidth));
            int lines = 0;
            foreach (var line in (content.text ?? string.Empty).Split('\n'))
            {
                lines += wordWrap ? Math.Max(1, (line.Length + perLine - 1) / perLine) : 1;
            }
            return lines * LineHeight + padding.vertical;
        }
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;

        public GUIStyle box = new GUIStyle {name = "box"};

        public GUIStyle label = new GUIStyle {name = "label"};

        public GUIStyle button = new GUIStyle {name = "button"};

        public GUIStyle textField = new GUIStyle {name = "textfield"};

        public GUIStyle textArea = new GUIStyle {name = "textarea"};

        public GUIStyle horizontalSlider = new GUIStyle {name = "horizontalslider"};

        public GUIStyle horizontalSliderThumb = new GUIStyle {name = "horizontalsliderthumb"};

        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName)
        {
            foreach (var style in new[] {box, label, button, textField, textArea, horizontalSlider, horizontalSliderThumb}.Concat(customStyles))
            {
                if (style != null && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            return new GUIStyle {name = styleName};
        }
    }

    public class Font : Object
    {
        public Material material = new Material();

        public int fontSize = 14;
    }

    public class GUIElement : Behaviour
    {
        /// <summary>The element's rect on the screen in pixels, from the bottom left.</summary>
        internal virtual Rect ScreenRect
        {
            get
            {
                var p = transform.position;
                return new Rect(p.x * Screen.width, p.y * Screen.height, 0, 0);
            }
        }

        public bool HitTest(Vector3 screenPosition)
        {
            return ScreenRect.Contains(screenPosition);
        }

        internal virtual DrawnElement Drawn()
        {
            var r = ScreenRect;
            return new DrawnElement("element", new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height), name);
        }
    }

    public class GUITexture : GUIElement
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        public Rect pixelInset;

        public Texture texture;

        internal override Rect ScreenRect
        {
            get
            {
                var p = transform.position;
                var s = transform.lossyScale;
                return new Rect(p.x * Screen.width + pixelInset.x - s.x * Screen.width / 2, p.y * Screen.height + pixelInset.y - s.y * Screen.height / 2,
                                pixelInset.width + s.x * Screen.width, pixelInset.height + s.y * Screen.height);
            }
        }

        internal override DrawnElement Drawn()
        {
            var r = ScreenRect;
            return new DrawnElement("guitexture", new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height), texture == null ? name : texture.name);
        }
    }

    public class GUIText : GUIElement
    {
        public string text = string.Empty;

        public Font font;

        public Material material = new Material();

        public TextAnchor anchor;

        public TextAlignment alignment;

        public Vector2 pixelOffset;

        public int fontSize;

        internal override Rect ScreenRect
        {
            get
            {
                var p = transform.position;
                var size = new GUIStyle {fontSize = fontSize, font = font}.CalcSize(new GUIContent(text));
                return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - size.y, size.x, size.y);
            }
        }

        internal override DrawnElement Drawn()
        {
            var r = ScreenRect;
            return new DrawnElement("guitext", new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height), text);
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;

        public Font font;

        public TextAnchor anchor;

        public TextAlignment alignment;
    }

    public sealed class Event
    {
        public static Event current { get; internal set; }

        public EventType type;

        public KeyCode keyCode;

        public Vector2 mousePosition;

        public int button;

        public char character;

        internal string typed;

        public void Use()
        {
            if (type != EventType.Repaint && type != EventType.Layout)
            {
                type = EventType.Used;
            }
        }
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseMove = 2,
        MouseDrag = 3,
        KeyDown = 4,
        KeyUp = 5,
        ScrollWheel = 6,
        Repaint = 7,
        Layout = 8,
        Used = 12
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public enum TextAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }

    public enum ImagePosition
    {
        ImageLeft = 0,
        ImageAbove = 1,
        ImageOnly = 2,
        TextOnly = 3
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }
}

namespace UnityEngine.Hosting
{
    /// <summary>What the last frame drew, for the start program's `screen` and `click`.</summary>
    public static class Screenshot
    {
        public static IList<DrawnElement> Elements
        {
            get { return GUI.LastFrame; }
        }

        public static string Text()
        {
            var text = new StringBuilder();
            foreach (var element in GUI.LastFrame)
            {
                text.AppendLine(element.ToString());
            }
            return text.ToString();
        }

        /// <summary>
        /// The element drawn last whose text or texture name is the given text; else the last
        /// text that holds it; else the last texture whose name holds it.
        /// </summary>
        public static DrawnElement Find(string text)
        {
            // Elements of zero width, such as a plain GUIElement's, are never matched.
            var shown = GUI.LastFrame.Where(e => e.Rect.width > 0).ToList();
            return shown.LastOrDefault(e => string.Equals(e.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? shown.LastOrDefault(e => !e.Kind.Contains("texture") && e.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? shown.LastOrDefault(e => e.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static bool Shows(string text)
        {
            return GUI.LastFrame.Any(e => e.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
