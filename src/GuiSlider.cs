/*
 * A bar whose drawn width is the configured Width times scale times the Slider value, so raising
 * Slider from 0 to 1 grows it from its left edge. For example, Width 200, scale 1.5 and Slider 0.4
 * give a width of 120.
 */
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

public class GuiSlider : GuiElementBase
{
    private float height;
    private float scale;
    private float slider;
    private float width;

    public float Slider
    {
        get
        {
            return slider;
        }
        set
        {
            slider = value;
            Rect rectangle = MainTexture.pixelInset;
            rectangle.width = width * scale * Slider;
            MainTexture.pixelInset = rectangle;
        }
    }


    public override void Init(GuiElementInitParameters initParameters)
    {
        // Width, height and scale must be stored before base.Init calls the overridden rect
        // method; Slider is still 0 then, so the bar starts with zero width.
        InitSlider(initParameters);
        base.Init(initParameters);
    }

    protected override Rect GetElementPositionRect(Vector2 position, Vector2 align, float scale)
    {
        return new Rect(Screen.width * align.x + (position.x - MainTexture.texture.width * 0.5f) * scale,
                        Screen.height * align.y + (position.y - MainTexture.texture.height * 0.5f) * scale,
                        width * scale * Slider,
                        height * scale);
    }

    protected void InitSlider(GuiElementInitParameters initParameters)
    {
        scale = initParameters.Scale;
        width = initParameters.Width;
        height = initParameters.Height;
        
    }
}
