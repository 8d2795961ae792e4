/*
 * Describes a one-time mission on the AirField map, with a fixed respawn point and a flat
 * experience reward. When the mission starts, it builds one main mission state. GetMissionStates
 * must run first: it creates mainState and subscribes to its end and fail events, and only after
 * that can OnUpdate, the respawn query and GetMissionEarning use it. Both win and lose hide the
 * save statistics panel and are then reported through the base class.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;

namespace Assets.Resources.Objects.Missions.Scripts.MissionDescriptions
{
	public class MissionDescriptionSave : MissionDescriptionBase
	{
		/// <summary>
		/// Stays null until GetMissionStates runs, and every member that reads it depends on that
		/// call.
		/// </summary>
		private MissionSaveMain mainState;
		private List<MissionStateBase> missionStates;

		public MissionDescriptionSave()
		{
		}
		public override string Bonus1Label
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusLivesPenalty); }
		}
		public override string Description
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionSave); }
		}
		public override string FullName
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionSaveFullName); }
		}

		public override Texture Icon
		{
			get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionSosIcon"]; }
		}

		public override string Key
		{
			get { return "SOS"; }
		}

		public override Level Level
		{
			get { return global::Level.AirField; }
		}

		public override bool OneTimeExperience
		{
			get { return true; }
		}

		public override Texture Picture
		{
			get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionSosPicture"]; }
		}

		public override string ShortName
		{
			get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionSaveShortName); }
		}

		public override bool UseCastomRespawnPoint
		{
			get
			{
				// Before the mission starts there is no state to ask, so a custom respawn point is
				// assumed. Once the state exists, it decides.
				if (mainState != null)
				{
					return mainState.UseCastomRespawnPoint;
				}
				return true;
			}
		}

		public override float GetMissionEarning()
		{
			// Throws on a null mainState unless GetMissionStates ran first. As a side effect it
			// stores the bonus truncated to int, so 4.9 becomes 4.
			Bonus1Value = (int) mainState.GetMissionBonus1();
			return mainState.GetMissionEarning();
		}

		public override float GetMissionExperience()
		{
			float experiense = 0;
			// Every listed difficulty gives 30000, and a value outside the three cases returns 0.
			switch (ComplexityDegree)
			{
				case ComplexityDegree.Easy:
					experiense = 30000;
					break;
				case ComplexityDegree.Normal:
					experiense = 30000;
					break;
				case ComplexityDegree.Hard:
					experiense = 30000;
					break;
			}
			return experiense;
		}

		public override MissionStateBase[] GetMissionStates(MissionManager manager)
		{
			missionStates = new List<MissionStateBase>();

			GuiManager.Instance.ShowLives(true, false);

			mainState = new MissionSaveMain();
			mainState.Init(manager);
			mainState.MissionStateEnded += MainMissionEnded;
			mainState.MissionStateFailed += MainMissionFailed;
			missionStates.Add(mainState);
			// The main state is kept in the private list instead of being returned, so the caller
			// gets an empty array and the state advances only through OnUpdate.
			return new MissionStateBase[] {};
		}

		public override Vector3 GetRespawnPoint()
		{
			return new Vector3(535, 100, -135);
		}

		public override void OnUpdate()
		{
			if (mainState != null)
			{
				mainState.OnUpdate();
			}
		}

		private void MainMissionEnded(object sender, EventArgs e)
		{
			GuiManager.Instance.HideSaveStatistics();
			OnMissionWin(new EventArgs());
		}

		private void MainMissionFailed(object sender, EventArgs e)
		{
			GuiManager.Instance.HideSaveStatistics();
			OnMissionLose(new EventArgs());
		}
	}
}
