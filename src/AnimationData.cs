/*
 * Holds one tweened GUI element, either a texture or a text label, that moves from a start to an
 * end position while fading between two opacities. UpdateTime first advances a delay clock and
 * then an animation clock by Time.deltaTime, clamping the second at animationTime; Draw
 * interpolates position and opacity by the ratio of the two. AnimationManager calls Update from
 * its frame update and OnGUI from its GUI pass.
 */
using UnityEngine;

public class AnimationData
{
    private TextAnchor alignment;
    private float animationProgress;
    private float animationTime;
    private Color color;
    private float delay;
    private float delayProgress;
    private bool drawOnDelay;
    private int fromLeft;
    private float fromOpacity;
    private int fromTop;
    private int height;
    private string label;
    private bool removeOnCompleted;
    private ScaleType scaleType;
    private Texture texture;
    private int toLeft;
    private float toOpacity;
    private int toTop;
    private int width;
    

    /// <summary>
    /// Texture form: label stays null, and by default the texture is drawn frozen at its start
    /// values during the delay.
    /// </summary>
    public AnimationData(ScaleType scaleType, Texture texture, int fromLeft, int toLeft, int fromTop, int toTop, float fromOpacity, float toOpacity, float delay, float animationTime, bool removeOnCompleted, bool drawOnDelay = true)
    {
        Initialization(drawOnDelay, scaleType, null, Color.white, 0, 0, 0, texture, fromLeft, toLeft, fromTop, toTop, fromOpacity, toOpacity, delay, animationTime, removeOnCompleted);
    }

    /// <summary>
    /// Label form: by default nothing is drawn until the delay has passed.
    /// </summary>
    public AnimationData(ScaleType scaleType, string label, Color color, int width, int height, TextAnchor alignment, int fromLeft, int toLeft, int fromTop, int toTop, float fromOpacity, float toOpacity, float delay, float animationTime, bool removeOnCompleted, bool drawOnDelay = false)
    {
        Initialization(drawOnDelay, scaleType, label, color, width, height, alignment, null, fromLeft, toLeft, fromTop, toTop, fromOpacity, toOpacity, delay, animationTime, removeOnCompleted);
    }

    public bool IsCompleted
    {
        // Once this is true, UpdateTime stops advancing both clocks.
        get { return animationProgress >= animationTime; }
    }

    public bool RemoveOnCompleted
    {
        get { return removeOnCompleted; }
    }

    private float AnimationPercentage
    {
        // Stays between 0 and 1 because UpdateTime clamps progress; example: animationTime 0.5
        // with progress 0.25 gives 0.5.
        get { return animationProgress / animationTime; }
    }

    private bool IsDelayCompleted
    {
        get { return delayProgress >= delay; }
    }

    public void Draw()
    {
        // Finished removable entries stop drawing even before AnimationManager takes them out of
        // its list.
        if (IsCompleted && removeOnCompleted)
        {
            return;
        }

        // During the delay, progress is still 0, so drawOnDelay shows the element at its from
        // values.
        if (!IsDelayCompleted && !drawOnDelay)
        {
            return;
        }

        float opacity = Mathf.Lerp(fromOpacity, toOpacity, AnimationPercentage);
        // Example: fromLeft 0, toLeft 100 at 0.5 gives 50; the cast truncates toward zero.
        int drawLeft = (int)Mathf.Lerp(fromLeft, toLeft, AnimationPercentage);
        int drawTop = (int)Mathf.Lerp(fromTop, toTop, AnimationPercentage);

        GUI.color = new Color(1, 1, 1, opacity);

        if(texture != null)
        {
            GUI.DrawTexture(RectHelper.CreateScaledRect(scaleType, drawLeft, drawTop, texture.width, texture.height), texture);
            if (drawLeft == 8 && Version.IsAndroid)
            {
                return;
            }
        }

        if (!string.IsNullOrEmpty(label))
        {

            // GUIStyle is a reference type, so color and alignment are written onto the shared
            // LabelStyle object.
            GUIStyle style = GuiMenuManager.Instance.LabelStyle;
            style.normal.textColor = color;
            style.alignment = alignment;
            Rect rect = RectHelper.CreateScaledRect(scaleType, drawLeft, drawTop, width, height);

            LabelHelper.GuiLabel(rect, label, style);
        }

        // Restores opaque white so GUI drawing after this one is not faded.
        GUI.color = new Color(1, 1, 1, 1);
    }

    public void OnGUI()
    {
        Draw();
    }

    public void Update()
    {
        UpdateTime();
    }

    /// <summary>
    /// The frame that finishes the delay adds nothing to the animation, and leftover delay time is
    /// not carried over. Example: delay 0.1 at 0.016 per frame reaches 0.112 after 7 frames, and
    /// the animation starts on the 8th.
    /// </summary>
    public void UpdateTime()
    {
        if(IsCompleted)
        {
            return;
        }

        if (IsDelayCompleted)
        {
            animationProgress += Time.deltaTime;

            if(animationProgress > animationTime)
            {
                animationProgress = animationTime;
            }
        }
        else
        {
            delayProgress += Time.deltaTime;
        }
    }

    private void Initialization(bool drawOnDelay, ScaleType scaleType, string label, Color color, int width, int height, TextAnchor alignment, Texture texture, int fromLeft, int toLeft, int fromTop, int toTop, float fromOpacity, float toOpacity, float delay, float animationTime, bool removeOnCompleted)
    {
        this.drawOnDelay = drawOnDelay;
        this.scaleType = scaleType;
        this.label = label;
        this.color = color;
        this.width = width;
        this.height = height;
        this.alignment = alignment;
        this.texture = texture;
        this.fromLeft = fromLeft;
        this.toLeft = toLeft;
        this.fromTop = fromTop;
        this.toTop = toTop;
        this.fromOpacity = fromOpacity;
        this.toOpacity = toOpacity;
        this.delay = delay;
        this.animationTime = animationTime;
        this.removeOnCompleted = removeOnCompleted;

        // Both clocks start at zero, so each new instance begins with its delay.
        delayProgress = 0;
        animationProgress = 0;
    }
}
