/*
 * Drives one on-screen keyboard through static state for callers that pass their text by
 * reference. ShowKeyboard requests it, DrawIphoneKeyboard is called on each GUI pass to open it
 * once, trim and copy its text and report Done, and HideKeyboard deactivates it. Unlike InputBox,
 * it can open a number pad, and it reports Done as true whether or not the keyboard was cancelled.
 */
using UnityEngine;

public static class IphoneKeyboardHelper
{
    private static bool isKeyboardBeingShowing;
    private static bool needToOpenKeyboard;

    private static iPhoneKeyboard keyboard;

    public static bool IsKeyboardBeingShowing
    {
        get
        {
            return isKeyboardBeingShowing;
        }
    }

    public static bool DrawIphoneKeyboard(ref string text, string hint, int maxTextLength, bool numericOnlyKeyboard)
    {
        bool keyboardDone = false;

        var keyboardType = numericOnlyKeyboard ? iPhoneKeyboardType.NumberPad : iPhoneKeyboardType.ASCIICapable;

        if (isKeyboardBeingShowing)
        {
            if (needToOpenKeyboard)
            {
                keyboard = iPhoneKeyboard.Open(text, keyboardType, true, false, false, false, hint);

                needToOpenKeyboard = false;
            }

            if (keyboard != null)
            {
                // Trims the keyboard's own text, so the limit holds both in the keyboard and in
                // the caller's string.
                if (keyboard.text.Length > maxTextLength)
                {
                    keyboard.text = keyboard.text.Substring(0, maxTextLength);
                }

                text = keyboard.text;

                if (keyboard.done)
                {
                    isKeyboardBeingShowing = false;

                    keyboardDone = true;
                }
            }
        }

        return keyboardDone;
    }

    public static void ShowKeyboard()
    {
        isKeyboardBeingShowing = true;
        needToOpenKeyboard = true;
    }

    public static void HideKeyboard()
    {
        isKeyboardBeingShowing = false;
        needToOpenKeyboard = false;
        if (keyboard != null)
        {
            keyboard.active = false;
        }
    }
}
