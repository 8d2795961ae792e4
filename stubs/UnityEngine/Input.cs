// Part of the plain stand-in for the Unity engine (which can't be had here): input. No device is
// read: the start program and the tests script the user's actions (clicks, keys, axes, typed text),
// and each frame takes the next step of that script. On a mobile platform a click is also a touch.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public static class Input
    {
        internal sealed class Step
        {
            public Vector2? Press;
            public Vector2? Release;
            public Vector2? Drag;
            public KeyCode? KeyDown;
            public KeyCode? KeyUp;
            public string Typed;
        }

        private static readonly Queue<Step> script = new Queue<Step>();

        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);

        private static Step current = new Step();

        private static bool mouseHeld;

        private static Vector2 mouseGui;

        private static TouchPhase? touchPhase;

        /// <summary>Where, in GUI pixels from the top left, the mouse was last pressed.</summary>
        internal static Vector2 PressPosition = new Vector2(-1, -1);

        public static Vector3 acceleration = new Vector3(0, 0, -1);

        internal static bool Pending
        {
            get { return script.Count > 0; }
        }

        internal static void Enqueue(Step step)
        {
            script.Enqueue(step);
        }

        internal static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        internal static void Hold(KeyCode key, bool hold)
        {
            if (hold)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        internal static void BeginFrame()
        {
            current = script.Count > 0 ? script.Dequeue() : new Step();
            down.Clear();
            up.Clear();
            touchPhase = null;
            if (current.KeyDown.HasValue)
            {
                down.Add(current.KeyDown.Value);
                held.Add(current.KeyDown.Value);
            }
            if (current.KeyUp.HasValue)
            {
                up.Add(current.KeyUp.Value);
                held.Remove(current.KeyUp.Value);
            }
            if (current.Press.HasValue)
            {
                mouseGui = current.Press.Value;
                PressPosition = mouseGui;
                mouseHeld = true;
                touchPhase = TouchPhase.Began;
            }
            else if (current.Drag.HasValue)
            {
                mouseGui = current.Drag.Value;
                touchPhase = TouchPhase.Moved;
            }
            else if (current.Release.HasValue)
            {
                mouseGui = current.Release.Value;
                mouseHeld = false;
                touchPhase = TouchPhase.Ended;
            }
            else if (mouseHeld)
            {
                touchPhase = TouchPhase.Stationary;
            }
        }

        internal static void EndFrame()
        {
        }

        /// <summary>The GUI events of this frame: the input ones, then Repaint.</summary>
        internal static IEnumerable<Event> FrameEvents()
        {
            var events = new List<Event>();
            if (current.Press.HasValue)
            {
                events.Add(new Event {type = EventType.MouseDown, mousePosition = mouseGui});
            }
            if (current.Drag.HasValue)
            {
                events.Add(new Event {type = EventType.MouseDrag, mousePosition = mouseGui});
            }
            if (current.Release.HasValue)
            {
                events.Add(new Event {type = EventType.MouseUp, mousePosition = mouseGui});
            }
            if (current.Typed != null)
            {
                events.Add(new Event {type = EventType.KeyDown, typed = current.Typed, character = current.Typed.Length > 0 ? current.Typed[0] : '\0', mousePosition = mouseGui});
            }
            if (current.KeyDown.HasValue)
            {
                events.Add(new Event {type = EventType.KeyDown, keyCode = current.KeyDown.Value, mousePosition = mouseGui});
            }
            if (current.KeyUp.HasValue)
            {
                events.Add(new Event {type = EventType.KeyUp, keyCode = current.KeyUp.Value, mousePosition = mouseGui});
            }
            events.Add(new Event {type = EventType.Repaint, mousePosition = mouseGui});
            return events;
        }

        internal static string TypedThisFrame
        {
            get { return current.Typed; }
        }

        internal static bool ReturnThisFrame
        {
            get { return down.Contains(KeyCode.Return) || down.Contains(KeyCode.KeypadEnter); }
        }

        internal static bool IsMobile
        {
            get { return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android; }
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        /// <summary>In screen pixels from the bottom left, as the engine gives it.</summary>
        public static Vector3 mousePosition
        {
            get { return new Vector3(mouseGui.x, Screen.height - mouseGui.y, 0); }
        }

        public static int touchCount
        {
            get { return IsMobile && touchPhase.HasValue ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new IndexOutOfRangeException("Index out of bounds.");
            }
            return new Touch {fingerId = 0, phase = touchPhase.Value, position = new Vector2(mouseGui.x, Screen.height - mouseGui.y), tapCount = 1};
        }

        public static Touch[] touches
        {
            get { return Enumerable.Range(0, touchCount).Select(i => GetTouch(i)).ToArray(); }
        }

        public static string[] GetJoystickNames()
        {
            return new string[0];
        }
    }

    public struct Touch
    {
        public int fingerId;

        public Vector2 position;

        public TouchPhase phase;

        public int tapCount;
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    /// <summary>
    /// The on-screen keyboard of iOS: the typed text goes into it while it is open; Return closes it
    /// as done, Escape as done and cancelled. A PC build has none (Open gives null), so what is
    /// typed goes to the focused text field.
    /// </summary>
    public sealed class iPhoneKeyboard
    {
        private static iPhoneKeyboard open;

        private bool doneValue;

        public string text { get; set; }

        public bool active
        {
            get { return open == this && !doneValue; }
            set
            {
                if (!value && open == this)
                {
                    open = null;
                }
            }
        }

        public bool wasCanceled { get; private set; }

        public bool done
        {
            get
            {
                Take();
                return doneValue;
            }
        }

        private int takenFrame = -1;

        private void Take()
        {
            if (open != this || takenFrame == Time.frameCount)
            {
                return;
            }
            takenFrame = Time.frameCount;
            if (Input.TypedThisFrame != null)
            {
                text += Input.TypedThisFrame;
            }
            bool cancelled = Input.GetKeyDown(KeyCode.Escape);
            if (Input.ReturnThisFrame || cancelled)
            {
                doneValue = true;
                wasCanceled = cancelled;
                open = null;
            }
        }

        public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            open = Input.IsMobile ? new iPhoneKeyboard {text = text ?? string.Empty} : null;
            return open;
        }
    }

    public enum iPhoneKeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        JoystickButton0 = 330,
        Joystick1Button0 = 350, Joystick1Button1 = 351, Joystick1Button2 = 352, Joystick1Button3 = 353, Joystick1Button4 = 354,
        Joystick1Button5 = 355, Joystick1Button6 = 356, Joystick1Button7 = 357, Joystick1Button8 = 358, Joystick1Button9 = 359
    }
}

namespace UnityEngine.Hosting
{
    /// <summary>The user's actions, as the start program's commands and the tests give them; each runs its frames.</summary>
    public static class Actions
    {
        /// <summary>Presses and releases the mouse (a touch on mobile) on a point in GUI pixels from the top left.</summary>
        public static void ClickAt(float x, float y)
        {
            var point = new Vector2(x, y);
            Input.Enqueue(new Input.Step {Press = point});
            Input.Enqueue(new Input.Step {Release = point});
            Settle();
        }

        /// <summary>Clicks the middle of the element drawn last frame that shows this text or texture; false if none does.</summary>
        public static bool Click(string text)
        {
            var element = Screenshot.Find(text);
            if (element == null)
            {
                Debug.Log("click: nothing on the screen shows '" + text + "'");
                return false;
            }
            // Text is drawn over the button that takes the click, often in a rect of another size:
            // the click goes to the middle of where the text and the button that most covers it meet.
            var target = element.Rect;
            float best = 0;
            foreach (var button in Screenshot.Elements.Where(e => e.Kind == "button"))
            {
                var overlap = Overlap(element.Rect, button.Rect);
                if (overlap.width * overlap.height >= best && overlap.width > 0 && overlap.height > 0)
                {
                    best = overlap.width * overlap.height;
                    target = overlap;
                }
            }
            if (best == 0)
            {
                // Else the button nearest to the text, if one is near (the art the button is sized by is blank here).
                float nearest = 150;
                foreach (var button in Screenshot.Elements.Where(e => e.Kind == "button" && e.Rect.width > 0 && e.Rect.height > 0))
                {
                    float distance = Vector2.Distance(button.Rect.center, element.Rect.center);
                    if (distance < nearest)
                    {
                        nearest = distance;
                        target = button.Rect;
                    }
                }
            }
            ClickAt(target.x + target.width / 2, target.y + target.height / 2);
            return true;
        }

        private static Rect Overlap(Rect a, Rect b)
        {
            float left = Mathf.Max(a.xMin, b.xMin);
            float top = Mathf.Max(a.yMin, b.yMin);
            return new Rect(left, top, Mathf.Min(a.xMax, b.xMax) - left, Mathf.Min(a.yMax, b.yMax) - top);
        }

        /// <summary>Presses on one point, drags through frames to another and releases there.</summary>
        public static void Drag(float x1, float y1, float x2, float y2, int frames)
        {
            Input.Enqueue(new Input.Step {Press = new Vector2(x1, y1)});
            for (int i = 1; i <= frames; i++)
            {
                float t = (float) i / frames;
                Input.Enqueue(new Input.Step {Drag = new Vector2(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t)});
            }
            Input.Enqueue(new Input.Step {Release = new Vector2(x2, y2)});
            Settle();
        }

        /// <summary>Presses and releases a key.</summary>
        public static void Key(KeyCode key)
        {
            Input.Enqueue(new Input.Step {KeyDown = key});
            Input.Enqueue(new Input.Step {KeyUp = key});
            Settle();
        }

        /// <summary>Holds a key down for a number of frames.</summary>
        public static void HoldKey(KeyCode key, int frames)
        {
            Input.Enqueue(new Input.Step {KeyDown = key});
            for (int i = 1; i < frames; i++)
            {
                Input.Enqueue(new Input.Step());
            }
            Input.Enqueue(new Input.Step {KeyUp = key});
            Settle();
        }

        /// <summary>Types text into the focused field (or the open on-screen keyboard).</summary>
        public static void Type(string text)
        {
            Input.Enqueue(new Input.Step {Typed = text});
            Settle();
        }

        /// <summary>Sets an input axis, which keeps its value until set again.</summary>
        public static void Axis(string name, float value)
        {
            Input.SetAxis(name, value);
            Host.Frame();
        }

        /// <summary>Sets the device's tilt (Input.acceleration).</summary>
        public static void Tilt(float x, float y, float z)
        {
            Input.acceleration = new Vector3(x, y, z);
            Host.Frame();
        }

        /// <summary>Runs frames until the scripted input is used up, then one more so the screen shows its result.</summary>
        private static void Settle()
        {
            while (Input.Pending && !Host.QuitRequested)
            {
                Host.Frame();
            }
            if (!Host.QuitRequested)
            {
                Host.Frame();
            }
        }

        /// <summary>Parses a named key as the KeyCode enum names it (Escape, Return, UpArrow, A...).</summary>
        public static KeyCode ParseKey(string name)
        {
            return (KeyCode) Enum.Parse(typeof (KeyCode), name, true);
        }
    }
}
