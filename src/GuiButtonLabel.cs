/*
 * A button that also carries a text label on a child object named "labelLayer", kept in step with
 * the button's texture for visibility and placed at Init from the text settings in the init
 * parameters.
 */
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

public class GuiButtonLabel : GuiButton
{
    private GUIText label;
    public string Text
    {
        get { return Label.text; }
        set { Label.text = value; }
    }
    public override bool Visible
    {
        get { return Label.enabled; }
        // Sets the label and the base texture together; the getter reports only the label's state.
        set { base.Visible = Label.enabled = value; }
    }

    protected GUIText Label
    {
        get 
        {
            if (label == null)
            {
                label = transform.FindChild("labelLayer").GetComponent<GUIText>();
            }
            return label;
        }
    }

    public override void Init(GuiElementInitParameters initParameters)
    {
        // The base texture must be loaded first because the label offset is computed from the
        // texture's size.
        base.Init(initParameters);
        InitLabel(initParameters);
    }

    private void InitLabel(GuiElementInitParameters initParameters)
    {
        Label.font = (Font)Resources.Load(initParameters.FontPath); 
        Label.alignment = TextAlignment.Center;
        Label.anchor = initParameters.TextAnchor;
        // Uses the field directly, which works because the Label access above has already filled
        // it.
        label.material.color = initParameters.TextColor;
        Rect textRect = GetElementPositionRect(initParameters.TextPosition, initParameters.Align, initParameters.Scale);
        Label.pixelOffset = new Vector2(textRect.x + textRect.width * 0.5f, textRect.y + textRect.height * 0.5f); 
    }
}
