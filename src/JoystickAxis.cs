using UnityEngine;

/// <summary>
/// The game controller's mapping: which of its axes or buttons drives each control. In the options
/// a control is selected, and the next axis or button moved on the controller is bound to it.
/// </summary>
public static class JoystickAxis
{
    public enum ControlAxises
    {
        Forward,
        Rotation,
        Vertical,
        Horizontal,
        FireBullet,
        FireRocket,
        FireAutoRocket
    }

    private const int AxesOnController = 10;

    private const int ButtonsOnController = 10;

    /// <summary>
    /// The input bound to each control: "Joystick Axis N" or a button's KeyCode name.
    /// </summary>
    private static readonly string[] bindings = new string[System.Enum.GetValues(typeof (ControlAxises)).Length];

    public static float Sensitivity = 1f;

    public static bool IsJoystickConnected;

    public static bool IsAnyAxisSelected;

    public static int SelectedAxisIndex;

    public static Delegates.DelegateWithManyParameters SelectControlAxis = SelectAxis;

    public static string GetNameForAxis(ControlAxises axis)
    {
        return axis.ToString();
    }

    public static string GetStringForAxis(int index)
    {
        return string.IsNullOrEmpty(bindings[index]) ? "-" : bindings[index];
    }

    /// <summary>
    /// The bound axis scaled by the sensitivity, or 1 for a held bound button.
    /// </summary>
    public static float GetJoystickValue(ControlAxises axis)
    {
        string binding = bindings[(int)axis];
        if (string.IsNullOrEmpty(binding))
        {
            return 0f;
        }

        if (binding.StartsWith("Joystick Axis"))
        {
            return Input.GetAxis(binding) * Sensitivity;
        }

        return Input.GetKey((KeyCode)System.Enum.Parse(typeof (KeyCode), binding)) ? 1f : 0f;
    }

    /// <summary>
    /// While a control is selected, binds to it the first axis pushed past half way or button held.
    /// </summary>
    public static void Update()
    {
        if (!IsAnyAxisSelected)
        {
            return;
        }

        for (int i = 1; i <= AxesOnController; i++)
        {
            string axis = "Joystick Axis " + i;
            if (Mathf.Abs(Input.GetAxis(axis)) > 0.5f)
            {
                Bind(axis);
                return;
            }
        }

        for (int i = 0; i < ButtonsOnController; i++)
        {
            KeyCode button = KeyCode.Joystick1Button0 + i;
            if (Input.GetKey(button))
            {
                Bind(button.ToString());
                return;
            }
        }
    }

    private static void Bind(string input)
    {
        bindings[SelectedAxisIndex] = input;
        IsAnyAxisSelected = false;
    }

    private static void SelectAxis(object[] parameters)
    {
        SelectedAxisIndex = (int)parameters[0];
        IsAnyAxisSelected = true;
    }
}
