/*
 * Base for textured GUI elements: it finds the object's GUITexture on first use, sets its texture,
 * colour and pixel rectangle at Init, and offers helpers to move, recolour or retexture it. A
 * rectangle is laid out by anchoring to a fraction of the screen and adding a scaled position,
 * centred on the texture's size, so every positioning call needs a texture already loaded.
 */
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

public abstract class GuiElementBase : UnityBehaviour
{
    private GUITexture mainTexture;
    /// <summary>
    /// Last colour set, kept so MultTextureColor scales from it instead of compounding on the
    /// current colour.
    /// </summary>
    private Color mainTextureColor;
    public virtual bool Visible
    {
        get { return MainTexture.enabled; }
        set { MainTexture.enabled = value; }
    }
    
    protected GUITexture MainTexture
    {
        get
        {
            if (mainTexture == null)
            {
                mainTexture = GetComponent<GUITexture>();
            }
            return mainTexture;
        }
    }



    public virtual void Init(GuiElementInitParameters initParameters)
    {
        InitTexture(initParameters);
    }

    public void MultTextureColor(float k)
    {
        MainTexture.color = mainTextureColor * k;
    }

    public void SetAbsolutePosition(Vector2 position, float scale)
    {
        // Centres the scaled texture on the given pixel point: a 64-pixel-wide texture at scale 2
        // and x 100 gives x 36 and width 128.
        MainTexture.pixelInset = new Rect(position.x - MainTexture.texture.width * 0.5f * scale,
                                          position.y - MainTexture.texture.height * 0.5f * scale,
                                          MainTexture.texture.width * scale,
                                          MainTexture.texture.height * scale);
    }

    public virtual void SetElementPosition(Vector2 position, Vector2 align, float scale)
    {
        MainTexture.pixelInset = GetElementPositionRect(position, align, scale);
    }

    public void SetTextureColor(Color color)
    {
        mainTextureColor = color;
        MainTexture.color = color;
    }

    public void SetTexturePath(string path)
    {
        MainTexture.texture = (Texture2D)Resources.Load(path);
    }

    public void SetTexture(Texture texture)
    {
        MainTexture.texture = texture;
    }

    protected virtual Rect GetElementPositionRect(Vector2 position, Vector2 align, float scale)
    {
        // Example: on a 960×640 screen with align (0, 1), position (103, -111), a 200×30 texture
        // and scale 1, the rect sits at (3, 514) with size 200×30.
        return new Rect(Screen.width * align.x + (position.x - MainTexture.texture.width * 0.5f) * scale,
                        Screen.height * align.y + (position.y - MainTexture.texture.height * 0.5f) * scale,
                        MainTexture.texture.width * scale,
                        MainTexture.texture.height * scale);
    }

    private void InitTexture(GuiElementInitParameters initParameters)
    {
        MainTexture.texture = (Texture2D)Resources.Load(initParameters.TexturePath);
        MainTexture.color = initParameters.TextuteColor;
        mainTextureColor = initParameters.TextuteColor;
        // Must follow the texture load because the rect depends on the texture's size.
        MainTexture.pixelInset = GetElementPositionRect(initParameters.Position, initParameters.Align, initParameters.Scale);
    }

}
