/*
 * A textured element with a text label on a child object named "labelLayer". The label is shown
 * and hidden with the texture, and its pixel offset is kept at the centre of a rectangle computed
 * the same way as the texture's. Init sets up the texture first, then the label's font, anchor,
 * colour, offset and depth.
 */
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

public class GuiLabel : GuiElementBase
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
    public override void Init(Irrelevant.Assets.Scripts.GUI.Elements.GuiElementInitParameters initParameters)
    {
        base.Init(initParameters);
        InitLabel(initParameters);
    }

    public override void SetElementPosition(Vector2 position, Vector2 align, float scale)
    {
        // Moving the element recentres the text on the element's new rect, replacing the offset
        // that came from TextPosition.
        base.SetElementPosition(position, align, scale);
        Rect textRect = GetElementPositionRect(position, align, scale);
        Label.pixelOffset = new Vector2(textRect.x + textRect.width * 0.5f, textRect.y + textRect.height * 0.5f);
    }

    public void SetLabelColor(Color color)
    {
        Label.material.color = color;
    }

    /// <summary>
    /// Moves only the text; the texture stays where it is.
    /// </summary>
    public void SetLabelPosition(Vector2 position, Vector2 align, float scale)
    {
        Rect textRect = GetElementPositionRect(position, align, scale);
        Label.pixelOffset = new Vector2(textRect.x + textRect.width * 0.5f, textRect.y + textRect.height * 0.5f); 
    }

    private void InitLabel(GuiElementInitParameters initParameters)
    {
        Label.font = (Font)Resources.Load(initParameters.FontPath); 
        Label.alignment = TextAlignment.Center;
        Label.anchor = initParameters.TextAnchor;
        // Field access works here because the Label getter above has already filled the field.
        label.material.color = initParameters.TextColor;
        Rect textRect = GetElementPositionRect(initParameters.TextPosition, initParameters.Align, initParameters.Scale);
        Label.pixelOffset = new Vector2(textRect.x + textRect.width * 0.5f, textRect.y + textRect.height * 0.5f);
        Vector3 pos = Label.transform.localPosition;
        // Places the label at local z equal to ZPosition, which defaults to 1.
        pos.z = initParameters.ZPosition;
        Label.transform.localPosition = pos;
    }
}
