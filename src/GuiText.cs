/*
 * Shows a line of screen text through a TextMesh and the material of the MeshRenderer on the same
 * object. Awake caches both components. Init, which must come after Awake, fills in text, font and
 * alignment and copies the font texture into the material. It then marks the object initialised
 * and only after that pushes position and color into shader properties. Before Init, setters just
 * store values and Text reads as empty.
 */
using UnityEngine;

public class GuiText : UnityBehaviour
{
    private Vector2 position = Vector2.zero;
    private Color textColor = Color.white;
    private Color shadowColor = Color.black;

    private TextMesh textMesh;
    private MeshRenderer meshRenderer;

    private bool isInited = false;

    private bool isEnabled = true;

    public Vector2 Position
    {
        get
        {
            return this.position;
        }

        // Position is not a transform offset: it is written into the material as _TextPositionX
        // and _TextPositionY, and only once Init has run.
        set
        {
            this.position = value;
            if (this.isInited)
            {
                this.textMaterial.SetFloat("_TextPositionX", this.position.x);
                this.textMaterial.SetFloat("_TextPositionY", this.position.y);
            }
        }
    }

    public Color TextColor
    {
        get { return this.textColor; }
        set
        {
            textColor = value;
            if (this.isInited)
            {
                this.renderer.material.SetColor("_MainColor", this.textColor);
            }
        }
    }

    public string Text
    {
        get
        {
            if (this.textMesh != null && this.isInited)
            {
                return textMesh.text;
            }
            else
            {
                return string.Empty;
            }
        }
        set
        {
            if (this.textMesh != null && this.isInited)
            {
                textMesh.text = value;
            }
        }
    }

    public Color ShadowColor
    {
        get { return shadowColor; }
        set
        {
            this.shadowColor = value;
            // The shadow color reaches the material only when the text was created shadowed.
            if (this.isInited && this.isShadowed)
            {
                this.renderer.material.SetColor("_ShadowColor", this.shadowColor);
            }
        }
    }

    private Material textMaterial;

    private bool isShadowed = false;

    public bool IsEnabled
    {
        get { return isEnabled; }
        set
        {
            this.isEnabled = value;
            this.gameObject.active = isEnabled;
        }
    }

    public void Init(string text, TextAlignment align, TextAnchor anchor, Vector2 position, Color color, bool isShadowed, Font font = null, float lifeTime = 0)
    {
        this.textMesh.text = text;
        if (font != null)
        {
            this.textMesh.font = font;
        }
        this.textMesh.alignment = align;
        this.textMesh.anchor = anchor;

        // Reads the font chosen just above, so a null font argument keeps the TextMesh's own font
        // texture.
        this.meshRenderer.material.SetTexture("_MainTex", this.textMesh.font.material.mainTexture);
        this.meshRenderer.material.mainTexture.wrapMode = TextureWrapMode.Repeat;
        this.textMaterial = this.meshRenderer.material;
                
        // Set before the property assignments below so their setters write into the material.
        this.isInited = true;

        this.Position = position;
        this.TextColor = color;
        this.isShadowed = isShadowed;
      
        if (lifeTime > 0)
            Destroy(this.gameObject, lifeTime);
        
        // Parented to the main camera at local depth 15, so the text moves with the camera.
        this.gameObject.transform.parent = Camera.mainCamera.transform;
        this.gameObject.transform.localPosition = new Vector3(0, 0, 15);
    }

    protected override void Awake()
    {
        this.meshRenderer = this.GetComponent<MeshRenderer>();
        this.textMesh = this.GetComponent<TextMesh>();
    }
}
