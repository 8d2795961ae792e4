/*
 * Walks the player through three weapons against a waiting bot, advancing only when it is hit by
 * the expected projectile in order: bullets, then rockets, then auto-aimed rockets. OnBotHit
 * drives the shared state counter, swaps the localized message and replaces the hint image, which
 * on mobile is an arrow re-created at a new position and elsewhere a mouse-button texture swapped
 * in place. The third correct hit zeroes the bot's hit points, removes the hint and ends the
 * mission.
 */
using System;
using UnityEngine;
using Assets.Scripts.Localization;
using Assets.Resources.Objects.Helicopters.Scripts;
using Irrelevant.Assets.Scripts.GUI.Elements;
using Irrelevant.Assets.Scripts.World.Projectile;

/// <summary>
/// Missions the tutorial bot.
/// </summary>
public class MissionTutorialBot : MissionStateBase
{
    private HelicopterAI bot;
    /// <summary>
    /// Progress counter: 0 waits for a bullet hit, 1 for a rocket hit, 2 for an auto-aimed rocket
    /// hit, and 3 means finished.
    /// </summary>
    private int state = 0;
    private Rect labeTextRect = new Rect();
    private GUIContent labelContent = new GUIContent();
    private bool animateLabelSlide = false;
    private float forceAnimateHeight = 0;
    private bool isCurrentMission = false;

    /// <summary>
    /// The single hint image shown at a time; mobile steps destroy and recreate it, desktop steps
    /// retexture it, so it must exist before InitTextureMissle or InitTextureArocket run.
    /// </summary>
    private GuiImage image;

    public override void Init(MissionManager manager)
    {
        base.Init(manager);

        state = 0;

        this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.LearningBulletEnemy);
        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

        // Picks the hint style per platform; the same check is repeated at each step so the
        // matching replacement method runs.
        if (Version.IsMobileOs)
        {
            this.InitArrowBullet();
        }
        else
        {
            this.InitTextureBullet();
        }

        isCurrentMission = true;

        InitEnemyHelicopter();
    }

    public override void OnGUI()
    {
        if (!isCurrentMission)
        {
            return;
        }

        if (animateLabelSlide)
        {
            animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(ref labeTextRect, ref labelContent, ref forceAnimateHeight);
        }

        GUI.Label(this.labeTextRect, this.labelContent, MissionDescriptionTutorial.textAreaStyle);
    }

    /// <summary>
    /// Inits the enemy helicopter.
    /// </summary>
    private void InitEnemyHelicopter()
    {
        bot = this.LoadBot(HelicopterModelType.Rah66, new Vector3(-340, 150, -500), Team.Team2);
        // Every hit of any type goes through OnBotHit, the only place the tutorial advances.
        bot.HelicopterHit += OnBotHit;

        bot.SetBotState(HelicopterBotState.Wait);

        GuiManager.Instance.SetGuiTarget(new GuiTarget(bot.Transform, false));
    }

    private void OnBotHit(object sender, HitEventArgs e)
    {
        ((HelicopterAI)sender).HelicopterInfo.HitPoints += 1000;

        // Hit points were already raised by 1000 on every hit, so the bot outlasts repeated hits;
        // a projectile out of order, such as a rocket while state is 0, only tops them up and
        // changes nothing else.
        switch (e.ProjectileType)
        {
            case ProjectileType.Bullet:
                // Guarded by state so bullet hits after the first do not reset the message or the
                // hint.
                if (state == 0)
                {
                    state++;

                    this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.LearningMissileEnemy);
                    MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

                    if (Version.IsMobileOs)
                    {
                        this.InitArrowMissle();
                    }
                    else
                    {
                        this.InitTextureMissle();
                    }
                }

                break;
            case ProjectileType.Rocket:
                if (state == 1)
                {
                    state++;

                    this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.LearningAutoAimEnemy);
                    MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

                    if (Version.IsMobileOs)
                    {
                        this.InitArrowArocket();
                    }
                    else
                    {
                        this.InitTextureArocket();
                    }
                }

                break;
            case ProjectileType.RocketWithAutoAiming:
                if (state == 2)
                {
                    state++;

                    // Set after the 1000 added at the start of this call, so it overrides that
                    // top-up for the last hit.
                    bot.HelicopterInfo.HitPoints = 0;

                    isCurrentMission = false;

                    // Null check covers a hint that was never created or was already removed.
                    if (image != null)
                    {
                        GameObject.Destroy(image.gameObject);
                        image = null;
                    }

                    OnMissionStateEnded(new System.EventArgs());
                }

                break;
        }
    }

    // ArrowTextures 
    /// <summary>
    /// Inits the arrow bullet.
    /// </summary>
    private void InitArrowBullet()
    {
        // The mobile arrows all load the same texture with alignment (1, 0) and differ only in
        // Position: (-190, 180) for bullets, (-85, 305) for missiles, (-55, 150) for auto-aimed
        // rockets.
        GuiElementInitParameters args = new GuiElementInitParameters()
        {
            TexturePath = "Objects/Missions/Textures/4 study",
            TextuteColor = new Color(1, 1, 1, 1),
            Position = new Vector2(-190, 180),
            Align = new Vector2(1, 0)
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out image, args);
    }

    private void InitArrowMissle()
    {
        // Removes the previous arrow before creating the next, so only one is on screen.
        if (image != null)
        {
            GameObject.Destroy(image.gameObject);
            image = null;
        }

        GuiElementInitParameters args = new GuiElementInitParameters()
        {
            TexturePath = "Objects/Missions/Textures/4 study",
            TextuteColor = new Color(1, 1, 1, 1),
            Position = new Vector2(-85, 305),
            Align = new Vector2(1, 0)
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out image, args);
    }

    private void InitArrowArocket()
    {
        if (image != null)
        {
            GameObject.Destroy(image.gameObject);
            image = null;
        }

        GuiElementInitParameters args = new GuiElementInitParameters()
        {
            TexturePath = "Objects/Missions/Textures/4 study",
            TextuteColor = new Color(1, 1, 1, 1),
            Position = new Vector2(-55, 150),
            Align = new Vector2(1, 0)
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out image, args);
    }

    // UnityTextures
    private void InitTextureBullet()
    {
        // Desktop hint starts as the left-mouse texture, shifted relative to itself by (-1, -1)
        // through the shared helper.
        GuiManager.Instance.InitGuiElement<GuiImage>(out this.image, MissionDescriptionTutorial.InitTutorialImageParams("Textures/learning_LMouse_les"));
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref image, new Vector2(-1, -1));
    }

    private void InitTextureMissle()
    {
        this.image.guiTexture.texture = (Texture2D)Resources.Load("Textures/learning_RMouse_les");
        // Keeps the current inset position but resizes it to the new texture's width and height,
        // so the swapped image is drawn at its native size.
        this.image.guiTexture.pixelInset = new Rect(this.image.guiTexture.pixelInset.x, this.image.guiTexture.pixelInset.y, image.guiTexture.texture.width, image.guiTexture.texture.height);
    }

    /// <summary>
    /// Inits the texture aroket.
    /// </summary>
    private void InitTextureArocket()
    {
        this.image.guiTexture.texture = (Texture2D)Resources.Load("Textures/learning_SMouse_Les");
        this.image.guiTexture.pixelInset = new Rect(this.image.guiTexture.pixelInset.x, this.image.guiTexture.pixelInset.y, image.guiTexture.texture.width, image.guiTexture.texture.height);
    }
}
