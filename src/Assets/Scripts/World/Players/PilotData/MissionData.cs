/*
 * Records which missions a pilot has completed and at which complexity degree, with one key and
 * one degree per entry. Deserialize and Serialize map lists of entries to and from a missions XML
 * fragment of mission elements with key and level attributes. LoadFromProfile and SaveToProfile
 * move the same data through Player.AllPilots.
 */
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Irrelevant.Assets.Scripts.Menu;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Assets.Scripts.World.Players.PilotData
{
	public class MissionData
	{
		private const string AttributeCompletedAtComplexityLevel = "level";

		private const string AttributeKey = "key";

		private const string TagMission = "mission";

		private const string TagMissions = "missions";

		private string missionKey;

		public ComplexityDegree CompletedAtComplexityLevel
		{
			get;
			set;
		}

		public string MissionKey
		{
			get
			{
				return this.missionKey;
			}
			set
			{
				this.missionKey = value;
			}
		}

		public MissionData(string missionKey, ComplexityDegree completedAtComplexityLevel)
		{
			this.missionKey = missionKey;
			this.CompletedAtComplexityLevel = completedAtComplexityLevel;
		}

		/// <summary>
		/// A node is kept only if it has both key and level. Level must be an integer, because
		/// Convert.ToInt32 throws otherwise, and null input gives an empty list.
		/// </summary>
		public static List<MissionData> Deserialize(XmlNode pilot)
		{
			List<MissionData> list = new List<MissionData>(30);
			if (pilot != null)
			{
				XmlNodeList xmlNodeList = pilot.SelectNodes(string.Format("{0}/{1}", "missions", "mission"));
				if (xmlNodeList != null)
				{
					foreach (XmlNode xmlNode in xmlNodeList)
					{
						if (xmlNode != null && xmlNode.Attributes != null && xmlNode.Attributes["key"] != null && xmlNode.Attributes["level"] != null)
						{
							string value = xmlNode.Attributes["key"].Value;
							ComplexityDegree completedAtComplexityLevel = (ComplexityDegree)Convert.ToInt32(xmlNode.Attributes["level"].Value);
							list.Add(new MissionData(value, completedAtComplexityLevel));
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// For each complexity degree, checks the tutorial and then every mission in
		/// GuiMenuChooseMission.AllMissions. A mission completed at several degrees therefore
		/// yields one entry per degree.
		/// </summary>
		public static List<MissionData> LoadFromProfile(string pilotName)
		{
			List<MissionData> list = new List<MissionData>(30);
			ComplexityDegree[] array = (ComplexityDegree[])Enum.GetValues(typeof(ComplexityDegree));
			for (int i = 0; i < array.Length; i++)
			{
				ComplexityDegree complexityDegree = array[i];
				if (Player.AllPilots.IsMissionCompletedForPilot(pilotName, new MissionDescriptionTutorial().Key, complexityDegree))
				{
					list.Add(new MissionData(new MissionDescriptionTutorial().Key, complexityDegree));
				}
				foreach (MissionDescriptionBase current in GuiMenuChooseMission.AllMissions)
				{
					if (Player.AllPilots.IsMissionCompletedForPilot(pilotName, current.Key, complexityDegree))
					{
						list.Add(new MissionData(current.Key, complexityDegree));
					}
				}
			}
			return list;
		}

		public static void SaveToProfile(string pilotName, MissionData[] missions)
		{
			// Removes the pilot's stored mission info before writing, so the stored set ends up
			// matching the array.
			Player.AllPilots.RemoveMissionInfoForPilot(pilotName);
			MissionData[] array = missions;
			for (int i = 0; i < array.Length; i++)
			{
				MissionData missionData = array[i];
				Player.AllPilots.SetMissionCompleted(pilotName, missionData.MissionKey, missionData.CompletedAtComplexityLevel);
			}
		}

		/// <summary>
		/// For one entry the output looks like &lt;missions&gt;&lt;mission key="k"
		/// level="2"&gt;&lt;/mission&gt;&lt;/missions&gt;. Level is the enum's integer value, which
		/// is what Deserialize parses.
		/// </summary>
		public static string Serialize(List<MissionData> missions)
		{
			StringBuilder stringBuilder = new StringBuilder(100);
			stringBuilder.Append(string.Format("<{0}>", "missions"));
			foreach (MissionData current in missions)
			{
				stringBuilder.Append(string.Format("<{0} {1}=\"{2}\" {3}=\"{4}\"></{0}>", new object[]
				{
					"mission",
					"key",
					current.missionKey,
					"level",
					(int)current.CompletedAtComplexityLevel
				}));
			}
			stringBuilder.Append(string.Format("</{0}>", "missions"));
			return stringBuilder.ToString();
		}
	}
}
