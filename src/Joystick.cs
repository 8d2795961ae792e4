/*
 * Implements an on-screen touch joystick: a knob texture moves over a background texture. The
 * public position field holds the knob's offset from rest in units of half the knob width, capped
 * at length 2. Start sizes both textures for the screen and caches the rest geometry. Each Update
 * either looks for a new touch within touchRadius of the rest center or follows the captured
 * finger by fingerId. When no finger is held, Reset eases position back toward zero and redraws
 * the knob. Visible switches the component and both textures together.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{

    /// <summary>
    /// Below this absolute value a Reset axis snaps to exactly 0, which ends the easing.
    /// </summary>
    private const float DELTA = 0.01f;
    /// <summary>
    /// Reset removes this fraction of the remaining offset on each call, so 1.0 becomes 0.8, then
    /// 0.64, and so on.
    /// </summary>
    private const float EXP = 0.2f;
    /// <summary>
    /// Here 1 means half a knob width from the center. Update caps the length at 2.
    /// </summary>
    public Vector2 position;
    /// <summary>
    /// Start overwrites any inspector value with 1.5 knob widths.
    /// </summary>
    public float touchRadius;
    private Vector2 beginTouch;
    private Rect defaultRect;
    private GUITexture gui;
    private GUITexture guiBg;
    private Vector2 guiCenter;
    private Vector2 guiCenterDefault;
    private float scale;
    /// <summary>
    /// Holds the fingerId of the captured touch, or -1 when none is captured. It is a fingerId, not
    /// an index for Input.GetTouch.
    /// </summary>
    private int touchIndex;

    public bool Visible
    {
        get { return enabled; }
        set
        {
            if (enabled != value)
            {
                enabled = value;

                if (gui != null)
                {
                    gui.enabled = value;
                }

                if (guiBg != null)
                {
                    guiBg.enabled = value;
                }
            }
        }
    }

    /// <summary>
    /// Each call shrinks both axes by EXP and redraws the knob, so x = 0.05 becomes 0.04. An axis
    /// under DELTA snaps to 0 in the same call, so the last redraw puts the knob exactly at
    /// defaultRect.
    /// </summary>
    void Reset()
    {
        Rect r = gui.pixelInset;

        if (position.x != 0 || position.y != 0)
        {
            if (Mathf.Abs(position.x) < DELTA)
            {
                position.x = 0;
            }
            else
            {

                position.x -= position.x * EXP;
            }

            if (Mathf.Abs(position.y) < DELTA)
            {
                position.y = 0;
            }
            else
            {
                position.y -= position.y * EXP;
            }

            r.x = defaultRect.x + position.x * defaultRect.width * 0.5f;
            r.y = defaultRect.y + position.y * defaultRect.height * 0.5f;
            gui.pixelInset = r;
        }
    }

    /// <summary>
    /// Scale is 1 when either screen side is 960 px, 0.5 when either is 480 px, and otherwise
    /// 32/30, about 1.067. At scale 1 the knob rests at (108, 100) with size 105, so
    /// guiCenterDefault is (160.5, 152.5) and touchRadius is 157.5.
    /// </summary>
    void Start()
    {
        if (Screen.width == 960 || Screen.height == 960)
        {
            scale = 1;
        }
        else if (Screen.width == 480 || Screen.height == 480)
        {
            scale = 0.5f;
        }
        else
        {
            scale = 32.0f / 30.0f;
        }

        gui = (GUITexture)GetComponent(typeof(GUITexture));
        // A child named joystick_bg must exist, or this chained lookup fails.
        guiBg = transform.FindChild("joystick_bg").GetComponent<GUITexture>();

        gui.pixelInset = new Rect(108 * scale, 100 * scale, 105 * scale, 105 * scale);
        guiBg.pixelInset = new Rect(76 * scale, 68 * scale, 167 * scale, 167 * scale);

        // Holds the knob's rest rectangle; every knob placement below is an offset from it.
        defaultRect = gui.pixelInset;

        beginTouch.x = defaultRect.x + defaultRect.width * 0.5f;
        beginTouch.y = defaultRect.y + defaultRect.height * 0.5f;
        touchRadius = defaultRect.width * 1.5f;

        guiCenter.x = defaultRect.width * 0.5f;
        guiCenter.y = defaultRect.height * 0.5f;

        guiCenterDefault.x = defaultRect.x + guiCenter.x;
        guiCenterDefault.y = defaultRect.y + guiCenter.y;

        touchIndex = -1;
    }

    void Update()
    {
        Rect r = gui.pixelInset;
        // No finger is captured, so look for any touch near the rest center.
        if (touchIndex == -1)
        {
            int numberOfTouches = Input.touchCount;
            bool isTouchFound = false;
            for (int i = 0; i < numberOfTouches; i++)
            {
                Touch t = Input.GetTouch(i);
                Vector2 transformedCoord = t.position;
                // Compares screen pixels with the rest center. The loop does not stop at the first
                // match, so the last matching touch becomes the captured one.
                if ((transformedCoord - guiCenterDefault).magnitude <= touchRadius)
                {
                    touchIndex = t.fingerId;
                    isTouchFound = true;
                    beginTouch = guiCenterDefault;
                    // Both axes divide by half the knob width; the height is not used. At scale 1,
                    // a touch 105 px right of center gives x = 105 / 52.5 = 2.
                    position.x = (t.position.x - beginTouch.x) / (defaultRect.width * 0.5f);
                    position.y = (t.position.y - beginTouch.y) / (defaultRect.width * 0.5f);
                    isTouchFound = true;
                    // A length of 2 moves the knob center at most one knob width from rest.
                    if (position.magnitude > 2)
                    {
                        position = position.normalized* 2.0f;
                    }
                    r.x = defaultRect.x + position.x * defaultRect.width * 0.5f;
                    r.y = defaultRect.y + position.y * defaultRect.height * 0.5f;
                    gui.pixelInset = r;
                }
            }

            // No touch is near the joystick this frame, so the knob keeps easing back.
            if (numberOfTouches == 0 || !isTouchFound)
            {
                Reset();
            }
        }
        else
        {
            // A finger is captured, so follow it by fingerId wherever it moves, even outside
            // touchRadius.
            int numberOfTouches = Input.touchCount;
            bool isTouchFound = false;
            for (int i = 0; i < numberOfTouches; i++)
            {
                Touch t = Input.GetTouch(i);
                Vector2 transformedCoord = t.position;
                if (t.fingerId == touchIndex)
                {
                    position.x = (t.position.x - beginTouch.x) / (defaultRect.width * 0.5f);
                    position.y = (t.position.y - beginTouch.y) / (defaultRect.width * 0.5f);
                    isTouchFound = true;
                    if (position.magnitude > 2)
                    {
                        position = position.normalized* 2.0f;
                    }
                    r.x = defaultRect.x + position.x * defaultRect.width * 0.5f;
                    r.y = defaultRect.y + position.y * defaultRect.height * 0.5f;
                    gui.pixelInset = r;

                    // Clearing the flag on release makes the check below call Reset in this same
                    // frame.
                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        touchIndex = -1;
                        isTouchFound = false;
                    }
                }
            }

            // Also covers a captured finger that leaves Input.touches without an Ended or Canceled
            // phase.
            if (numberOfTouches == 0 || !isTouchFound)
            {
                touchIndex = -1;
                Reset();
            }
        }
    }
}
