/*
 * Runs the tutorial mission. It builds the ordered list of tutorial steps, forwards every
 * per-frame update and GUI call to all of them, and draws the shared parts around them: the
 * animated instructor face, the mobile exit and next buttons, and the message box styles.
 * GetMissionStates must run first, because it resets Exited, loads styles and textures, and fills
 * the missionStates list that OnUpdate and OnGUI walk. The static helpers let step classes slide
 * their message box open, detect the next button and place hint images relative to the same
 * message rectangle. The mission ends as a win when the last step raises MissionStateEnded, or
 * quietly when the player confirms quitting.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI.Elements;
using Assets.Resources.Objects.Missions.Scripts.Tutorial;
using UnityEngine;

	public class MissionDescriptionTutorial : MissionDescriptionBase
	{
		/// <summary>
		/// Playback rate of the face atlas: a frame advances once more than 1/24 s (about 0.042 s)
		/// has built up over repaints.
		/// </summary>
		private float instructorAnimationFps = 24f;

		/// <summary>
		/// Source rectangle in normalised texture coordinates, sized to one cell of a 4 by 4 atlas;
		/// DrawInstructorFace moves only its x and y.
		/// </summary>
		private Rect faceUvRect = new Rect(0f, 0f, 0.25f, 0.25f);

		private float faceFramesStep = 0.25f;

		private float frameTime;

		private int currentFrame;

		/// <summary>
		/// The 16 frames, 4 per row (frameInStripe), fill the whole atlas at faceFramesStep 0.25
		/// per cell.
		/// </summary>
		private int totalFrames = 16;

		private int frameInStripe = 4;

		private List<MissionStateBase> missionStates;

		/// <summary>
		/// Static initialisers read the screen size once, when the type is first used, so later
		/// resolution changes do not move the box. On a 1400 by 800 screen the top is 100 * 1400 /
		/// 700 = 200.
		/// </summary>
		public static float MessageTop = 100f * Mathf.Max(Screen.width, Screen.height) / 700f;

		public static float MessageLeft = 150f;

		public static float MessageHeight = 100f;

		/// <summary>
		/// Leaves 150 on the left for the face and 50 on the right, so a 1024 wide screen gives
		/// 824.
		/// </summary>
		public static float MessageWidth = (float)Screen.width - MessageLeft - 50f;

		/// <summary>
		/// instructorsFace is reloaded on every InitStylesAndTextures call; the other static
		/// textures and styles below are built only while null and then shared by all instances.
		/// </summary>
		private static Texture2D instructorsFace = null;

		private static Texture2D nextButtonBgTexture = null;

		private static Texture2D textAreaBg = null;

		private static GUIStyle nextButtonStyle = null;

		private static GUIStyle exitButtonStyle = null;

		public static GUIStyle textAreaStyle = null;

		private Texture2D exitButtonBgTexture;

		private Rect faceLabelRect = default(Rect);

		private Rect exitButtonRect = default(Rect);

		/// <summary>
		/// Static because ButtonNext is static; InitStylesAndTextures sets it only on mobile, so
		/// elsewhere it stays empty.
		/// </summary>
		private static Rect nextButtonRect = new Rect(0f, 0f, 0f, 0f);

		/// <summary>
		/// True from the exit button press until the alert is answered; while it is set, OnGUI
		/// draws the alert.
		/// </summary>
		private bool AlertHelperEnable;

		/// <summary>
		/// Set when the last step ends or the player confirms quitting; OnUpdate and OnGUI then do
		/// nothing until GetMissionStates clears it.
		/// </summary>
		private bool Exited;

		public override string Description
		{
			get
			{
				return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionTutorial);
			}
		}

		public override string FullName
		{
			get
			{
				return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTutorialFullName);
			}
		}

		public override Texture Icon
		{
			get
			{
				return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionLearningIcon"];
			}
		}

		public override string Key
		{
			get
			{
				return "Tutorial";
			}
		}

		public override Level Level
		{
			get
			{
				return Level.GreatIndustry;
			}
		}

		public override Texture Picture
		{
			get
			{
				return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionLearningPicture"];
			}
		}

		public override string ShortName
		{
			get
			{
				return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTutorialShortName);
			}
		}

		public override float GetMissionEarning()
		{
			return 5000f;
		}

		public override float GetMissionExperience()
		{
			return 2000f;
		}

		public override MissionStateBase[] GetMissionStates(MissionManager manager)
		{
			// Cleared first so a replayed tutorial updates again after an earlier exit.
			Exited = false;
			InitStylesAndTextures();
			EnableGUI();
			BonusObjectManager.DestroyAllObjects();
			missionStates = new List<MissionStateBase>();
			// The player's helicopter gets IsGod for the whole tutorial; FinalMissionEnded clears
			// it again.
			Helicopter mineHelicopter = PlayerFactory.GetMineHelicopter();
			mineHelicopter.IsGod = true;
			// MissionTutorialMain is initialised with the manager here but is not part of the
			// returned list.
			MissionTutorialMain missionTutorialMain = new MissionTutorialMain();
			missionTutorialMain.Init(manager);
			// Steps in playing order: 8 on desktop, or 10 on mobile, where the motion gesture and
			// firing steps are added.
			missionStates.Add(new MissionTutorialUpDown());
			missionStates.Add(new MissionTutorialCalibrate());
			missionStates.Add(new MissionTutorialFlight());
			missionStates.Add(new MissionTutorialCamera());
			if (Version.IsMobileOs)
			{
				missionStates.Add(new MissionTutorialMotionGesture());
			}
			missionStates.Add(new MissionTutorialAmmo());
			if (Version.IsMobileOs)
			{
				missionStates.Add(new MissionTutorialFiring());
			}
			missionStates.Add(new MissionTutorialBot());
			missionStates.Add(new MissionTutorialEvasion());
			missionStates.Add(new MissionTutorialRepairKit());
			// RepairKit is always added last, so its end is the tutorial's end and triggers the
			// win.
			missionStates[missionStates.Count - 1].MissionStateEnded += FinalMissionEnded;
			return missionStates.ToArray();
		}

		public override void OnUpdate()
		{
			if (Exited)
			{
				return;
			}
			// Every step receives the call each frame, not only the current one.
			foreach (MissionStateBase missionState in missionStates)
			{
				missionState.OnUpdate();
			}
		}

		public override void OnGUI()
		{
			if (Exited)
			{
				return;
			}
			// The caller's font size is saved and restored at the end so the 24 pt size does not
			// leak into other GUI code.
			FontSize currentFontSize = FontHelper.CurrentFontSize;
			FontHelper.SetFontSize(FontSize.Pt24);
			// The exit button exists only on mobile; pressing it opens a yes/no alert whose
			// callbacks either leave to the menu or just close the alert.
			if (Version.IsMobileOs && GUI.Button(exitButtonRect, LocalizationManager.ToLocalizedString(LocalizationKey.Quit), exitButtonStyle))
			{
				AlertHelperEnable = true;
				AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.WantToExitToMenu), LocalizationManager.ToLocalizedString(LocalizationKey.AreYouSure), true, ConfirmationOnOk, null, ConfirmationOnCancel);
			}
			foreach (MissionStateBase missionState in missionStates)
			{
				missionState.OnGUI();
			}
			// Drawn after the steps so the alert is painted above their messages.
			if (AlertHelperEnable)
			{
				AlertHelper.OnGui();
			}
			DrawInstructorFace();
			FontHelper.SetFontSize(currentFontSize);
		}

		public static bool AnimateGUIMessageSlide(ref Rect labelRect, ref GUIContent labeContent, ref float ForceMessageHeight)
		{
			bool result = true;
			// The target height is the larger of MessageHeight and the measured text height, which
			// is 0 until measured.
			float num = ((MessageHeight > ForceMessageHeight) ? MessageHeight : ForceMessageHeight);
			if (labelRect.height < num)
			{
				// Grows at 100 pixels per second, and the last step may overshoot the target
				// slightly; a result of true means the box is still opening.
				labelRect.height += Time.deltaTime * 100f;
			}
			else
			{
				result = false;
				// The text is measured only once, the first time the default height is reached.
				// With MessageHeight 100, text measuring 80 snaps the box to 100 and returns
				// false; text measuring 140 returns true, so later calls keep growing the box to
				// 140.
				if (ForceMessageHeight == 0f)
				{
					ForceMessageHeight = GUI.skin.textArea.CalcHeight(labeContent, MessageWidth);
					if (ForceMessageHeight <= MessageHeight)
					{
						labelRect.height = MessageHeight;
					}
					else
					{
						result = true;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Starts a new message: the box goes back to its place with no height, so that
		/// AnimateGUIMessageSlide grows it again and measures the new text.
		/// </summary>
		public static void ReinitGUIMessage(ref Rect labelRect, ref bool animateSlide, ref float forceMessageHeight)
		{
			labelRect = new Rect(MessageLeft, MessageTop, MessageWidth, 0f);
			animateSlide = true;
			forceMessageHeight = 0f;
		}

		public static bool ButtonNext()
		{
			// On desktop this never returns true, so steps there need other input to advance.
			bool result = false;
			if (Version.IsMobileOs && GUI.Button(nextButtonRect, LocalizationManager.ToLocalizedString(LocalizationKey.Next), nextButtonStyle))
			{
				result = true;
			}
			return result;
		}

		public static void MoveGUITextureRealativeItself(ref GuiImage image, Vector2 movingDirection)
		{
			if (!(image == null) && !(image.guiTexture == null))
			{
				// Shifts the texture by half its own size per unit of direction, with x moving
				// against the sign and y with it. With width 64 and direction (1, 0), the inset
				// moves 32 pixels toward lower x.
				image.guiTexture.pixelInset = new Rect(image.guiTexture.pixelInset.x - image.guiTexture.pixelInset.width / 2f * movingDirection.x, image.guiTexture.pixelInset.y + image.guiTexture.pixelInset.height / 2f * movingDirection.y, image.guiTexture.pixelInset.width, image.guiTexture.pixelInset.height);
			}
		}

		public static GuiElementInitParameters InitTutorialImageParams(string TexturePath, Color color)
		{
			// Position x is MessageLeft - 100 = 50; y is the negated message bottom minus 30, so
			// with MessageTop 200 it is -(200 + 100) - 30 = -330. The overload below is the same
			// but sets no colour.
			GuiElementInitParameters result = new GuiElementInitParameters
			{
				TexturePath = TexturePath,
				TextuteColor = color,
				Position = new Vector2(MessageLeft - 100f, 0f - (MessageTop + MessageHeight) - 30f),
				Align = new Vector2(0f, 1f)
			};
			return result;
		}

		public static GuiElementInitParameters InitTutorialImageParams(string TexturePath)
		{
			GuiElementInitParameters result = new GuiElementInitParameters
			{
				TexturePath = TexturePath,
				Position = new Vector2(MessageLeft - 100f, 0f - (MessageTop + MessageHeight) - 30f),
				Align = new Vector2(0f, 1f)
			};
			return result;
		}

		private void FinalMissionEnded(object sender, EventArgs e)
		{
			Helicopter mineHelicopter = PlayerFactory.GetMineHelicopter();
			// IsGod and the GUI are cleared and Exited is set before OnMissionWin, so no step
			// updates or draws after the win.
			mineHelicopter.IsGod = false;
			GuiManager.Instance.HideGuiElements();
			Exited = true;
			DisableGUI();
			OnMissionWin(new EventArgs());
		}

		private void ConfirmationOnOk(object[] objects)
		{
			// Setting Exited stops all step updates and drawing once the menu is requested.
			PlayerFactory.Instance.GoToMenu();
			AlertHelperEnable = false;
			Exited = true;
		}

		private void ConfirmationOnCancel(object[] objects)
		{
			AlertHelperEnable = false;
		}

		private void InitStylesAndTextures()
		{
			// The button styles and rectangles are set up only on mobile, matching the only places
			// where they are drawn.
			if (Version.IsMobileOs)
			{
				if (exitButtonBgTexture == null)
				{
					exitButtonBgTexture = (Texture2D)UnityEngine.Resources.Load("Textures/learning_exitbutton");
				}
				if (exitButtonStyle == null)
				{
					exitButtonStyle = new GUIStyle(GUI.skin.button);
					// All four states share one background and black text, so the button does not
					// change its look when hovered or pressed.
					exitButtonStyle.hover.background = (exitButtonStyle.focused.background = (exitButtonStyle.normal.background = (exitButtonStyle.active.background = exitButtonBgTexture)));
					exitButtonStyle.hover.textColor = (exitButtonStyle.focused.textColor = (exitButtonStyle.normal.textColor = (exitButtonStyle.active.textColor = Color.black)));
					exitButtonStyle.alignment = TextAnchor.LowerCenter;
				}
				// Recomputed on every call: exit sits just above the message box at its left edge
				// and next just above its right edge, each the size of its texture.
				exitButtonRect = new Rect(MessageLeft, MessageTop - (float)exitButtonBgTexture.height, exitButtonBgTexture.width, exitButtonBgTexture.height);
				if (nextButtonBgTexture == null)
				{
					nextButtonBgTexture = (Texture2D)UnityEngine.Resources.Load("Textures/learning_nextbutton");
				}
				if (nextButtonStyle == null)
				{
					nextButtonStyle = new GUIStyle(GUI.skin.button);
					nextButtonStyle.hover.background = (nextButtonStyle.focused.background = (nextButtonStyle.normal.background = (nextButtonStyle.active.background = nextButtonBgTexture)));
					nextButtonStyle.hover.textColor = (nextButtonStyle.focused.textColor = (nextButtonStyle.normal.textColor = (nextButtonStyle.active.textColor = Color.black)));
					nextButtonStyle.alignment = TextAnchor.LowerCenter;
				}
				nextButtonRect = new Rect(MessageLeft + MessageWidth - (float)nextButtonBgTexture.width, MessageTop - (float)nextButtonBgTexture.height, nextButtonBgTexture.width, nextButtonBgTexture.height);
			}
			if (textAreaBg == null)
			{
				textAreaBg = (Texture2D)UnityEngine.Resources.Load("Textures/learningBox");
			}
			if (textAreaStyle == null)
			{
				textAreaStyle = new GUIStyle(GUI.skin.textArea);
				textAreaStyle.normal.background = (textAreaStyle.hover.background = (textAreaStyle.active.background = textAreaBg));
				textAreaStyle.imagePosition = ImagePosition.ImageLeft;
				textAreaStyle.alignment = TextAnchor.MiddleCenter;
				textAreaStyle.hover.textColor = (textAreaStyle.focused.textColor = (textAreaStyle.normal.textColor = (textAreaStyle.active.textColor = Color.black)));
			}
			// The face fills the 100 pixels to the left of the message box, at the same top and
			// height.
			faceLabelRect = new Rect(MessageLeft - 100f, MessageTop, 100f, MessageHeight);
			instructorsFace = (Texture2D)UnityEngine.Resources.Load("Textures/instructor_all");
		}

		private void DrawInstructorFace()
		{
			// Only repaint events advance and draw, because OnGUI also runs for layout and input
			// events.
			if (Event.current.type.Equals(EventType.Repaint))
			{
				frameTime += Time.deltaTime;
				// Leftover time is dropped on reset, so at most one frame advances per repaint.
				if (frameTime > 1f / instructorAnimationFps)
				{
					currentFrame++;
					frameTime = 0f;
				}
				// Frame 6 gives row 6 % 16 / 4 = 1 and column 6 % 4 = 2, so x = 0.5 and y = 0.75 -
				// 0.25 = 0.5. Row 0 is the top quarter because texture coordinates start at the
				// bottom.
				int row = currentFrame % totalFrames / frameInStripe;
				int column = currentFrame % frameInStripe;
				faceUvRect.x = column * faceFramesStep;
				faceUvRect.y = 0.75f - row * faceFramesStep;
				Graphics.DrawTexture(faceLabelRect, instructorsFace, faceUvRect, 0, 0, 0, 0);
			}
		}

		private void EnableGUI()
		{
			// Does nothing when the scene has no tutorial GUI object.
			if (GameContent.Instance.TutorialGuiObject != null)
			{
				GameContent.Instance.TutorialGuiObject.active = true;
			}
		}

		private void DisableGUI()
		{
			if (GameContent.Instance.TutorialGuiObject != null)
			{
				GameContent.Instance.TutorialGuiObject.active = false;
			}
		}
	}
