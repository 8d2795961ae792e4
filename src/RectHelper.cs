/*
 * Turns layout coordinates into screen rects scaled by the device multipliers, and tests touch and
 * mouse positions against such rects. The scale type picks which size axes use the horizontal or
 * vertical multiplier and which use the uniform size factor. Every variant fills one static Rect
 * and returns it; Rect is a struct, so callers get a copy.
 */
using UnityEngine;

public static class RectHelper
{
    private static Rect rect;

    static RectHelper()
    {
        rect = new Rect();
    }

    /// <summary>
    /// A coordinate with an anchor other than -1 scales the anchor by the horizontal or vertical
    /// multiplier and the distance from it by the size factor. With H = 2, S = 1.5, left = 100 and
    /// anchor = 80, x = 80*2 + 20*1.5 = 190; with -1 it is just 100*2 = 200. Unknown scale types
    /// fall back to ScalePosition.
    /// </summary>
    public static Rect CreateScaledRect(ScaleType scaleType, int left, int top, int width, int height, int leftFromNotScaleX = -1, int topFromNotScaleY = -1)
    {
        Rect rect;
        switch (scaleType)
        {
            case ScaleType.ScalePosition:
                rect = CreateScaledRect(left, top, width, height, leftFromNotScaleX, topFromNotScaleY);
                break;
            case ScaleType.ScalePositionAndWidth:
                rect = CreateScaledWidthRect(left, top, width, height, leftFromNotScaleX, topFromNotScaleY);
                break;
            case ScaleType.ScalePositionAndSize:
                rect = CreateScaledSizeRect(left, top, width, height, leftFromNotScaleX, topFromNotScaleY);
                break;
            case ScaleType.ScalePositionAndHeight:
                rect = CreateScaledHeightRect(left, top, width, height, leftFromNotScaleX, topFromNotScaleY);
                break;
            default:
                rect = CreateScaledRect(left, top, width, height, leftFromNotScaleX, topFromNotScaleY);
                break;
        }
        return rect;
    }

    public static bool IsTouchInRect(Touch touch, Rect rectParam)
    {
        float x = touch.position.x;
        // Touch and mouse y count up from the bottom of the screen while GUI rects count down from
        // the top, so y is flipped against ScreenHeight. Points on an edge count as outside.
        float y = DeviceMultipliers.ScreenHeight - touch.position.y;

        return x > rectParam.xMin && x < rectParam.xMax && y > rectParam.yMin && y < rectParam.yMax;
    }

    public static bool IsMouseInRect(Vector3 mousePosition, Rect rectParam)
    {
        float x = mousePosition.x;
        float y = DeviceMultipliers.ScreenHeight - mousePosition.y;

        return x > rectParam.xMin && x < rectParam.xMax && y > rectParam.yMin && y < rectParam.yMax;
    }

    private static Rect CreateScaledHeightRect(int left, int top, int width, int height, int leftFromNotScaleX = -1, int topFromNotScaleY = -1)
    {
        rect.x = leftFromNotScaleX == -1 ? left * DeviceMultipliers.HorizontalMultiplier : leftFromNotScaleX * DeviceMultipliers.HorizontalMultiplier + (left - leftFromNotScaleX) * DeviceMultipliers.SizeMultiplier;
        rect.y = topFromNotScaleY == -1 ? top * DeviceMultipliers.VerticalMultiplier : topFromNotScaleY * DeviceMultipliers.VerticalMultiplier + (top - topFromNotScaleY) * DeviceMultipliers.SizeMultiplier;
        // Width scales by the size factor and height by the vertical multiplier.
        rect.width = width * DeviceMultipliers.SizeMultiplier;
        rect.height = height * DeviceMultipliers.VerticalMultiplier;

        return rect;
    }

    private static Rect CreateScaledRect(int left, int top, int width, int height, int leftFromNotScaleX = -1, int topFromNotScaleY = -1)
    {
        rect.x = leftFromNotScaleX == -1 ? left * DeviceMultipliers.HorizontalMultiplier : leftFromNotScaleX * DeviceMultipliers.HorizontalMultiplier + (left - leftFromNotScaleX) * DeviceMultipliers.SizeMultiplier;
        rect.y = topFromNotScaleY == -1 ? top * DeviceMultipliers.VerticalMultiplier : topFromNotScaleY * DeviceMultipliers.VerticalMultiplier + (top - topFromNotScaleY) * DeviceMultipliers.SizeMultiplier;
        // Both sizes scale by the size factor, so the aspect ratio is kept.
        rect.width = width * DeviceMultipliers.SizeMultiplier;
        rect.height = height * DeviceMultipliers.SizeMultiplier;

        return rect;
    }

    private static Rect CreateScaledSizeRect(int left, int top, int width, int height, int leftFromNotScaleX = -1, int topFromNotScaleY = -1)
    {
        rect.x = leftFromNotScaleX == -1 ? left * DeviceMultipliers.HorizontalMultiplier : leftFromNotScaleX * DeviceMultipliers.HorizontalMultiplier + (left - leftFromNotScaleX) * DeviceMultipliers.SizeMultiplier;
        rect.y = topFromNotScaleY == -1 ? top * DeviceMultipliers.VerticalMultiplier : topFromNotScaleY * DeviceMultipliers.VerticalMultiplier + (top - topFromNotScaleY) * DeviceMultipliers.SizeMultiplier;
        // Width scales by the horizontal multiplier and height by the vertical multiplier, so the
        // rect stretches with the screen.
        rect.width = width * DeviceMultipliers.HorizontalMultiplier;
        rect.height = height * DeviceMultipliers.VerticalMultiplier;

        return rect;
    }

    private static Rect CreateScaledWidthRect(int left, int top, int width, int height, int leftFromNotScaleX = -1, int topFromNotScaleY = -1)
    {
        rect.x = leftFromNotScaleX == -1 ? left * DeviceMultipliers.HorizontalMultiplier : leftFromNotScaleX * DeviceMultipliers.HorizontalMultiplier + (left - leftFromNotScaleX) * DeviceMultipliers.SizeMultiplier;
        rect.y = topFromNotScaleY == -1 ? top * DeviceMultipliers.VerticalMultiplier : topFromNotScaleY * DeviceMultipliers.VerticalMultiplier + (top - topFromNotScaleY) * DeviceMultipliers.SizeMultiplier;
        // Width scales by the horizontal multiplier while height scales by the size factor.
        rect.width = width * DeviceMultipliers.HorizontalMultiplier;
        rect.height = height * DeviceMultipliers.SizeMultiplier;

        return rect;
    }
}
