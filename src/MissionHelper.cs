/*
 * Decides whether missions are unlocked and tracks their completion levels in
 * Profile.Pilot.CompletedMissions, syncing the profile after each update.
 */
using Assets.Scripts.World.Players;
using Assets.Scripts.World.Players.PilotData;
using Irrelevant.Assets.Scripts.Menu;

public static class MissionHelper
{
	private const int IndexOfFirstClosedMission = 4;

	/// <summary>
	/// Missions before index 4 of AllMissions, and keys not found there, are always playable. For
	/// later missions, Easy needs the previous mission done at Easy, Normal needs this mission done
	/// at Easy, and Hard needs it done at Normal.
	/// </summary>
	public static bool CanPlayMission(string missionKey, ComplexityDegree complexityDegree)
	{
		bool result = true;
		for (int i = 4; i < GuiMenuChooseMission.AllMissions.Count; i++)
		{
			if (GuiMenuChooseMission.AllMissions[i].Key == missionKey)
			{
				if (complexityDegree == ComplexityDegree.Easy)
				{
					result = MissionHelper.IsMissionCompleted(GuiMenuChooseMission.AllMissions[i - 1].Key, ComplexityDegree.Easy);
				}
				if (complexityDegree == ComplexityDegree.Normal)
				{
					result = MissionHelper.IsMissionCompleted(GuiMenuChooseMission.AllMissions[i].Key, ComplexityDegree.Easy);
				}
				if (complexityDegree == ComplexityDegree.Hard)
				{
					result = MissionHelper.IsMissionCompleted(GuiMenuChooseMission.AllMissions[i].Key, ComplexityDegree.Normal);
				}
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Compares levels by enum order, so a mission completed at a higher degree also counts for the
	/// lower ones.
	/// </summary>
	public static bool IsMissionCompleted(string missionKey, ComplexityDegree complexityDegree)
	{
		bool result = false;
		MissionData mission = MissionHelper.GetMission(missionKey);
		if (mission != null && mission.CompletedAtComplexityLevel >= complexityDegree)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Only ever raises a stored level, never lowers it, and an unknown key gets a new entry. The
	/// profile is synced in either case.
	/// </summary>
	public static void SetMissionCompleted(string missionKey, ComplexityDegree complexityDegree)
	{
		MissionData mission = MissionHelper.GetMission(missionKey);
		if (mission != null)
		{
			if (complexityDegree > mission.CompletedAtComplexityLevel)
			{
				mission.CompletedAtComplexityLevel = complexityDegree;
			}
		}
		else
		{
			mission = new MissionData(missionKey, complexityDegree);
			Profile.Pilot.CompletedMissions.Add(mission);
		}
		Profile.SynchronizeWithPlayerPrefs(false);
	}

	/// <summary>
	/// The loop does not stop at the first match, so the last entry with the key is returned, or
	/// null if there is none.
	/// </summary>
	private static MissionData GetMission(string missionKey)
	{
		MissionData result = null;
		foreach (MissionData current in Profile.Pilot.CompletedMissions)
		{
			if (current.MissionKey == missionKey)
			{
				result = current;
			}
		}
		return result;
	}
}
