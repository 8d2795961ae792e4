/*
 * Reads gamepad buttons and axes through Unity input and turns left and right presses on the pad
 * into menu steps with a repeat delay. The step state is static and updated on each property read,
 * so reading PadLeft or PadRight changes what later reads return.
 */
using UnityEngine;

public static class XboxJoystickHelper
{
    private const float Delay = 0.5f;
    public static bool UseJoyStick;


    private static float lastTimePadLeftPressed;
    private static float lastTimePadRightPressed;

    private static bool padLeftPressed;
    private static bool padRightPressed;


    public static bool Fire
    {
        get { return Input.GetAxis("Fire") > 0; }
    }

    public static bool FireLeft
    {
        get { return Input.GetKey(KeyCode.Joystick1Button4); }
    }

    public static bool FireRight
    {
        get { return Input.GetKey(KeyCode.Joystick1Button5); }
    }

    public static bool PadDown
    {
        get { return Input.GetAxis("UpDown") < 0 && Input.GetAxis("LeftRight") == 0; }
    }

    public static bool PadLeft
    {
        get
        {
            var input = Input.GetAxis("LeftRight") < 0;
            var result = false;

            // The first press ever returns true at once. padLeftPressed is never cleared here, so
            // every later press goes through the delay check, which also needs the vertical axis
            // at exactly zero.
            if (!padLeftPressed && input)
            {
                result = true;
            }

            else if (input && Input.GetAxis("UpDown") == 0)
            {
                // The time is refreshed on every read while the axis is held, so a later true
                // needs more than Delay seconds since the last read that saw it held. For example,
                // held last at 1.3 and pressed again at 2.0 gives true, while reads every frame
                // during a hold give false.
                if (lastTimePadLeftPressed + Delay < Time.time || lastTimePadLeftPressed == 0)
                {
                    result = true;
                }
            }

            if (input)
            {
                lastTimePadLeftPressed = Time.time;
                padLeftPressed = true;
            }

            return result;
        }
    }

    public static bool PadRight
    {
        get
        {
            var input = Input.GetAxis("LeftRight") > 0;
            var result = false;

            // Same first-press and delay rules as PadLeft, with separate state for the right
            // direction.
            if (!padRightPressed && input)
            {
                result = true;
            }

            else if (input && Input.GetAxis("UpDown") == 0)
            {
                if (lastTimePadRightPressed + Delay < Time.time || lastTimePadRightPressed == 0)
                {
                    result = true;
                }
            }

            if (input)
            {
                lastTimePadRightPressed = Time.time;
                padRightPressed = true;
            }

            return result;
        }
    }

    public static bool PadUp
    {
        get { return Input.GetAxis("UpDown") > 0 && Input.GetAxis("LeftRight") == 0; }
    }
}
