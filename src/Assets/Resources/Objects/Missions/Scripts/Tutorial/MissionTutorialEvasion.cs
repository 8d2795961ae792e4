/*
 * Runs the evasion lesson. It fires an auto-aiming rocket at the player's helicopter and freezes
 * the game until the player presses Next. The player then dodges rockets until an evade window
 * runs out with nothing inbound. The `state` field drives the flow: 2 means OnUpdate launches and
 * pauses, 3 means OnGUI waits for Next while paused, and 4 means the player is evading. The
 * HelicopterHit handler resets `state` to 2 when an auto-aiming rocket lands, which restarts the
 * cycle. Once `done` is set, OnUpdate unsubscribes the hit handler and raises the mission-ended
 * event.
 */
#region Usings

using System;
using Assets.Resources.Objects.Missions.Scripts.Tutorial;
using Assets.Scripts;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI.Elements;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

#endregion

namespace Assets.Resources.Objects.Missions.Scripts.Tutorial
{
	public class MissionTutorialEvasion : MissionStateBase
	{
		#region Private Fields

		private const int MissionStage = 5;
		private bool animateLabelSlide;
		/// <summary>
		/// Seconds left in the evade window. It counts down only in state 4 and goes back to 5 on
		/// every relaunch and when leaving the pause.
		/// </summary>
		private float evadeTime = 5;
		private bool done;
		private GuiImage fingerImage;
		private float forceAnimateHeight;
		private bool helicopterLaunchedIrcm;
		private bool isCurrentMission;
		private Rect labeTextRect;
		private GUIContent labelContent = new GUIContent();
		private bool missionPaused;

		/// <summary>
		/// Starts at 2 so the first OnUpdate fires a rocket at once.
		/// </summary>
		private int state = 2;

		#endregion

		#region Public Methods

		public override void Init(MissionManager manager)
		{
			base.Init(manager);

			MissionDescriptionTutorial.ReinitGUIMessage(
				ref labeTextRect,
				ref animateLabelSlide,
				ref forceAnimateHeight);
			labelContent.text = Version.IsMobileOs
									? LocalizationManager.ToLocalizedString(LocalizationKey.TutorialEvasionAutoRocket2)
									: LocalizationManager.ToLocalizedString(LocalizationKey.TutorialEvasionAutoRocketPC2);
			isCurrentMission = true;
			// The hit handler is removed when the state ends. The IRCM handler removes itself the
			// first time it fires.
			PlayerFactory.GetMineHelicopter().HelicopterHit += MineHelicopterHit;
			PlayerFactory.GetMineHelicopter().HelicopterFireIrcm += OnHelicopterFireIrcm;

			GuiManager.Instance.ShowLearningGUIElements(MissionStage);

			// On other platforms `fingerImage` stays null, so every use of it is guarded by
			// IsMobileOs.
			if (Version.IsMobileOs) InitRocketalarmFinger();
		}

		public override void OnGUI()
		{
			if (!isCurrentMission)
			{
				return;
			}

			if (missionPaused)
			{
				// While paused, a half-opaque texture dims the whole screen behind the message.
				var backgroundTexture = CommonGameObject.Instance.MenuAndGameTextures[@"GUI/Textures/Menu3/MenuUpgradeLineBack"];
				var position = new Rect(0, 0, Screen.width, Screen.height);
				ColorHelper.SetOpacity(0.5f);
				GUI.DrawTexture(position, backgroundTexture);
				ColorHelper.ResetOpacity();
			}

			GUI.Label(labeTextRect, labelContent, MissionDescriptionTutorial.textAreaStyle);

			if (animateLabelSlide)
			{
				animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(
					ref labeTextRect,
					ref labelContent,
					ref forceAnimateHeight);
			}
			else
			{
				// Next, or holding N, only acts in state 3. State 2 never survives to OnGUI
				// because OnUpdate moves it to 3 in the same frame it launches.
				if (state < 4)
					if (MissionDescriptionTutorial.ButtonNext() || Input.GetKey(KeyCode.N))
					{
						if (state == 3)
						{
							MissionDescriptionTutorial.ReinitGUIMessage(
								ref labeTextRect,
								ref animateLabelSlide,
								ref forceAnimateHeight);
							labelContent.text = Version.IsMobileOs
													? LocalizationManager.ToLocalizedString(LocalizationKey.TutorialEvasionAutoRocket3)
													: LocalizationManager.ToLocalizedString(LocalizationKey.TutorialEvasionAutoRocketPC3);
							// Unfreezing here is what lets the rocket launched in state 2 start
							// flying, with a fresh 5-second window.
							Resume();
							state++;
							evadeTime = 5;
						}
					}
			}
		}

		public override void OnUpdate()
		{
			if (!isCurrentMission)
			{
				return;
			}

			if (state == 2)
			{
				LaunchRocket();
				state++;

				Pause();
			}
			else if (state == 4)
			{
				// Evasion ends only when the window has expired and no projectile is aimed at the
				// player. If the rocket is dodged early, a new one is fired and the window
				// restarts, unless the player has fired IRCM. For example, a dodge with 3 s left
				// fires another rocket and sets the timer back to 5.
				evadeTime -= Time.deltaTime;

				// done!
				if (!ProjectileFactory.IsExistProjectilesSentToMe() && evadeTime < 0)
				{
					done = true;

					if (Version.IsMobileOs) fingerImage.Visible = false;
				}
				
				if (!ProjectileFactory.IsExistProjectilesSentToMe() && evadeTime > 0 && !helicopterLaunchedIrcm)
				{
					LaunchRocket();
					evadeTime = 5;
				}
			}

			// Setting `isCurrentMission` to false makes later updates return early, so the ended
			// event is raised only once.
			if (done)
			{
				isCurrentMission = false;
				PlayerFactory.GetMineHelicopter().HelicopterHit -= MineHelicopterHit;

				if (Version.IsMobileOs && fingerImage != null)
					GameObject.Destroy(fingerImage.gameObject);

				OnMissionStateEnded(new EventArgs());
			}
		}

		#endregion

		#region Private Methods

		private void InitRocketalarmFinger()
		{
			var iparameters = new GuiElementInitParameters
				{
					TexturePath = "Textures/learning_motiongesture_finger",
					TextuteColor = Color.white,
					Position = new Vector2(-68, -250),
					Align = new Vector2(1, 1)
				};
			GuiManager.Instance.InitGuiElement(out fingerImage, iparameters);
			MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref fingerImage, new Vector2(1, -1));

			if (Version.IsMobileOs) fingerImage.Visible = false;
		}

		/// <summary>
		/// Only a hit by an auto-aiming rocket counts. It sends the flow back to state 2, so the
		/// next OnUpdate fires again, pauses, and shows the first message again.
		/// </summary>
		private void MineHelicopterHit(object sender, HitEventArgs e)
		{
			if (e.ProjectileType == ProjectileType.RocketWithAutoAiming)
			{
				state = 2;
				MissionDescriptionTutorial.ReinitGUIMessage(
					ref labeTextRect,
					ref animateLabelSlide,
					ref forceAnimateHeight);
				labelContent.text = Version.IsMobileOs
										? LocalizationManager.ToLocalizedString(LocalizationKey.TutorialEvasionAutoRocket2)
										: LocalizationManager.ToLocalizedString(LocalizationKey.TutorialEvasionAutoRocketPC2);

				if (Version.IsMobileOs) fingerImage.Visible = false;
			}
		}

		/// <summary>
		/// Fires once, because it unsubscribes itself. From then on `helicopterLaunchedIrcm` stays
		/// true and blocks relaunches in state 4.
		/// </summary>
		private void OnHelicopterFireIrcm(object sender, EventArgs e)
		{
			helicopterLaunchedIrcm = true;
			PlayerFactory.GetMineHelicopter().HelicopterFireIrcm -= OnHelicopterFireIrcm;

			if (Version.IsMobileOs) fingerImage.Visible = false;
		}

		/// <summary>
		/// Freezes all helicopters and projectiles and locks the player's control axes. Resume
		/// undoes this, and OnGUI shows the dim overlay while `missionPaused` is set.
		/// </summary>
		private void Pause()
		{
			GameContent.PauseAllHelicopters(false);
			ProjectileFactory.PauseAllProjectiles();
			PlayerFactory.GetMineHelicopter().ControlAxis.LockAllAxes(true);
			missionPaused = true;

			if (Version.IsMobileOs) fingerImage.Visible = true;
		}

		private void Resume()
		{
			// Exceptions are logged and swallowed. If one is thrown before `missionPaused` is
			// cleared, the overlay stays on screen.
			try
			{
				GameContent.ResumeAllHelicopters();
				ProjectileFactory.ResumeAllProjectiles();
				PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAllAxes();
				missionPaused = false;
			}
			catch (Exception e)
			{
				Debug.Log(e.Message + "\r\n" + e.StackTrace);
			}
		}

		/// <summary>
		/// Fires from whichever of two fixed points is farther from the helicopter, comparing
		/// squared distances. For a helicopter at (-340,150,1000), the first point is 1,500,000+
		/// squared units away against about 176,000 for the second, so the first is used. The
		/// rocket is aimed straight at the helicopter, and the helicopter's energy is refilled.
		/// </summary>
		private void LaunchRocket()
		{
			var helicopter = PlayerFactory.GetMineHelicopter();
			Vector3 firePosition;
			var rocketmanFirePosition = new Vector3(-340, 150, -500);
			var empireDocksFirePosition = new Vector3(-110, 500, 1024);

			if ((rocketmanFirePosition - helicopter.Transform.position).sqrMagnitude >
				 (empireDocksFirePosition - helicopter.Transform.position).sqrMagnitude)
				firePosition = rocketmanFirePosition;
			else
				firePosition = empireDocksFirePosition;

			var toTarget = (helicopter.Transform.position - firePosition).normalized;
			ProjectileFactory.FireRocketWithAutoAiming(
				ProjectileType.RocketWithAutoAiming,
				firePosition,
				toTarget,
				0,
				1,
				helicopter.HelicopterInfo.AutoAimingRocketSpeed,
				helicopter.UserId);
			helicopter.HelicopterInfo.Energy = helicopter.HelicopterInfo.MaxEnergy;
		}

		#endregion
	}
}
