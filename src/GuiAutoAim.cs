/*
 * Draws four bracket images around a target helicopter's on-screen position, spreading them apart
 * as a timer grows and switching their colours once the target is taken. The constructor creates
 * all four through GuiManager as transparent images. UpdateAutoAimPosition is meant to be called
 * each frame to move and recolour them, and a null target blanks them by colour alone. Visible is
 * a separate switch that enables or disables the textures and acts only when the value changes.
 */
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

public class GuiAutoAim
{
    private readonly Color lightGreen = new Color(0.5f, 0.5f, 0.5f, 1f);
    private readonly Color transparent = new Color(0f, 0f, 0f, 0f);
    /// <summary>
    /// Slots 0 to 2 are the spreading corner pieces; slot 3 sits on the target point itself and is
    /// shown only while the target is taken.
    /// </summary>
    private readonly GuiImage[] aimImages;
    private readonly float scale;
    private bool enabled = true;
    private Helicopter helicopter;

    public GuiAutoAim(float guiScale)
    {
        scale = guiScale;
        helicopter = null;

        aimImages = new GuiImage[4];
        GuiImage aimImage;

        GuiElementInitParameters initParameters = new GuiElementInitParameters
        {
            TexturePath = "Textures/ggui auto aim 1",
            TextuteColor = transparent,
        };
        GuiManager.Instance.InitGuiElement(out aimImage, initParameters);
        aimImages[0] = aimImage;

        initParameters = new GuiElementInitParameters
        {
            TexturePath = "Textures/ggui auto aim 2",
            TextuteColor = transparent,
        };
        GuiManager.Instance.InitGuiElement(out aimImage, initParameters);
        aimImages[1] = aimImage;

        initParameters = new GuiElementInitParameters
        {
            TexturePath = "Textures/ggui auto aim 3",
            TextuteColor = transparent,
        };
        GuiManager.Instance.InitGuiElement(out aimImage, initParameters);
        aimImages[2] = aimImage;

        initParameters = new GuiElementInitParameters
        {
            TexturePath = "Textures/ggui auto aim 4",
            TextuteColor = transparent,
        };
        GuiManager.Instance.InitGuiElement(out aimImage, initParameters);
        aimImages[3] = aimImage;
    }

    public bool Visible
    {
        get { return enabled; }
        set
        {
            if (enabled != value)
            {
                enabled = value;
                ShowOrHideGuiElements(enabled);
            }
        }
    }

    public void UpdateAutoAimPosition(Helicopter target, float timer, bool isTaken)
    {
        // After this step helicopter always equals target, so a null target takes the else branch
        // and blanks every image.
        if (target != helicopter)
        {
            helicopter = target;
        }

        if (helicopter != null)
        {
            Vector3 screenPosition = Camera.main.WorldToScreenPoint(helicopter.Model.Body.position);
            // The spread grows linearly with timer: at timer 0 and scale 1 the offset is (-20,
            // 12), and at timer 1 it is (-50, 30).
            Vector3 offset = (Vector3.left + Vector3.up*0.6f)*(20 + 30 * timer)*scale;
            // At timer 0 and scale 1, slot 0 ends up at the target point plus (-20, 6), slot 1 at
            // (20, 6) after the x flip, and slot 2 at (0, -18) after x is zeroed and y negated;
            // the shift is undone before slot 3 so it lands on the target point.
            screenPosition.y -= 6*scale;
            aimImages[0].SetAbsolutePosition(screenPosition + offset, scale);
            offset.x = -offset.x;
            aimImages[1].SetAbsolutePosition(screenPosition + offset, scale);
            offset.x = 0;
            offset.y = -offset.y;
            aimImages[2].SetAbsolutePosition(screenPosition + offset, scale);
            screenPosition.y += 6*scale;
            aimImages[3].SetAbsolutePosition(screenPosition, scale);

            foreach (GuiImage aimImage in aimImages)
            {
                if (isTaken)
                {
                    aimImage.SetTextureColor(transparent); 

                }
                else
                {
                    aimImage.SetTextureColor(lightGreen);
                }
            }

            // Runs after the loop so it overrides slot 3's colour: when taken only slot 3 shows,
            // in gray, and otherwise only slots 0 to 2 show.
            if (isTaken)
            {
                aimImages[3].SetTextureColor(Color.gray);
            }
            else
            {
                aimImages[3].SetTextureColor(transparent);
            }
        }
        else
        {
            foreach (var aimImage in aimImages)
            {
                aimImage.SetTextureColor(transparent);
            }
        }
    }

    private void ShowOrHideGuiElements(bool isShow)
    {
        if (aimImages != null)
        {
            foreach (var aimImage in aimImages)
            {
                if (aimImage != null)
                {
                    aimImage.Visible = isShow;
                }
            }
        }
    }
}
