/*
 * Draws invisible immediate-mode buttons over rectangles and fires a callback on click. The two
 * overloads take callbacks without arguments and with an object[] argument. Both skip everything
 * while AlertHelper shows an alert unless createButtonAnyway is set, which is how the alert's own
 * buttons stay live. The returned bool is not the click: CheckButtonTouch computes from touch or
 * mouse state whether the pointer is pressed inside the rectangle right now.
 */
using UnityEngine;
using GuiMenuCommon = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

public static class ButtonHelper
{
    /// <summary>
    /// Returns false whenever the button is skipped; otherwise it returns the press state, whether
    /// or not a click fired this pass.
    /// </summary>
    public static bool Button(Rect rect, Delegates.DelegateWithoutParameters onButtonClick, Rect? containerRect = null, Vector2? scrollVector = null, bool playClickSound = true, bool createButtonAnyway = false)
    {
        bool isButtonClick = false;
        //Рисовка возможна только тогда, когда никаких alert сообщений не требуется
        if (!AlertHelper.IsActive || createButtonAnyway)
        {
            isButtonClick = CheckButtonTouch(rect, containerRect, scrollVector);

            // GUIStyle.none makes the button invisible; the click sound plays only when a callback
            // actually ran.
            if (GUI.Button(rect, string.Empty, GUIStyle.none) &&
                onButtonClick != null)
            {
                onButtonClick();

                if (playClickSound)
                {
                    GuiMenuCommon.Audio.OnClick();
                }
            }
        }

        return isButtonClick;
    }

    public static bool Button(Rect rect, Delegates.DelegateWithManyParameters onButtonClick, object[] parameters, Rect? containerRect = null, Vector2? scrollVector = null, bool playClickSound = true, bool createButtonAnyway = false)
    {
        bool isButtonClick = false;
        //Рисовка возможна только тогда, когда никаких alert сообщений не требуется
        if (!AlertHelper.IsActive || createButtonAnyway)
        {
            isButtonClick = CheckButtonTouch(rect, containerRect, scrollVector);

            if (GUI.Button(rect, string.Empty, GUIStyle.none) &&
                onButtonClick != null)
            {
                onButtonClick(parameters);

                if (playClickSound)
                {
                    GuiMenuCommon.Audio.OnClick();
                }
            }
        }

        return isButtonClick;
    }

    /// <summary>
    /// rect is given relative to its container; this shifts it by the container origin minus the
    /// scroll. Example: x 10 in a container at x 100 scrolled by 30 is tested at 80. Rect is a
    /// struct passed by value, so the shifts change only the local copy.
    /// </summary>
    private static bool CheckButtonTouch(Rect rect, Rect? containerRect = null, Vector2? scrollVector = null)
    {
        float containerLeft = (containerRect != null) ? containerRect.Value.xMin : 0;
        float containerTop = (containerRect != null) ? containerRect.Value.yMin : 0;

        if (scrollVector != null)
        {
            containerLeft -= scrollVector.Value.x;
            containerTop -= scrollVector.Value.y;
        }

        rect.xMin += containerLeft;
        rect.yMin += containerTop;
        rect.xMax += containerLeft;
        rect.yMax += containerTop;

        bool isButtonClick = false;
        int touchCount = Input.touchCount;

        if(Version.IsMobileOs)
        {
            // Exactly one touch must be active; with two fingers down, no button reports a press.
            if(touchCount == 1)
            {
                Touch touch0 = Input.GetTouch(0);

                if(RectHelper.IsTouchInRect(touch0, rect))
                {
                    isButtonClick = true;
                }
            }
        }
        else
        {
            // Counts only while the left mouse button is held over the rectangle.
            if (Input.GetMouseButton(0) && RectHelper.IsMouseInRect(Input.mousePosition, rect))
            {
                isButtonClick = true;
            }
        }

        rect.xMin -= containerLeft;
        rect.yMin -= containerTop;
        rect.xMax -= containerLeft;
        rect.yMax -= containerTop;

        return isButtonClick;
    }
}
