/*
 * Keeps one helicopter's saved state for a pilot: model, upgrades, selection, wear, flight time,
 * up to five owned skins and the chosen skin. Deserialize and Serialize convert lists of these to
 * and from a helicopters XML fragment that uses the attribute names below. LoadFromProfile and
 * SaveToProfile move model and upgrade data through Player.AllPilots. Most setters call
 * Profile.SynchronizeWithPlayerPrefs after changing state. Repair and BuySkin change the profile's
 * current helicopter and its money or gold, then sync once.
 */
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.World.Players.PilotData.Skins;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Assets.Scripts.World.Players.PilotData
{
	public class HelicopterData
	{
		/// <summary>
		/// A wear of 1 means no wear. DecreaseWearByPercentage scales it down and Repair restores
		/// it.
		/// </summary>
		public const float DefaultWear = 1f;

		private const string AttributeFlightSeconds = "fsec";

		private const string AttributeSelectedSkin = "s";

		private const string AttributeSkin1 = "s1";

		private const string AttributeSkin2 = "s2";

		private const string AttributeSkin3 = "s3";

		private const string AttributeSkin4 = "s4";

		private const string AttributeSkin5 = "s5";

		private const string AttributeHelicopterModelType = "model";

		private const string AttributeSelected = "selected";

		private const string AttributeWear = "wear";

		private const string TagHelicopter = "helicopter";

		private const string TagHelicopters = "helicopters";

		private readonly HelicopterModelType helicopterModelType;

		private int flightSeconds;

		private Skin selectedSkin;

		/// <summary>
		/// These are five owned-skin slots. A value of (Skin)0 marks an empty slot, and
		/// AddSkinToCollection fills the first empty one.
		/// </summary>
		private Skin skin1;

		private Skin skin2;

		private Skin skin3;

		private Skin skin4;

		private Skin skin5;

		/// <summary>
		/// Skins builds this lazily from the nonzero slots and caches it afterwards.
		/// </summary>
		private List<Skin> skins;

		private bool isSelected;

		private List<UpgradeData> upgrades;

		private float wear = 1f;

		public HelicopterModelType HelicopterModelType
		{
			get
			{
				return this.helicopterModelType;
			}
		}

		public bool IsSelected
		{
			get
			{
				return this.isSelected;
			}
			set
			{
				this.isSelected = value;
				Profile.SynchronizeWithPlayerPrefs(false);
			}
		}

		/// <summary>
		/// True whenever wear differs from exactly 1, so any flight time at all makes a repair
		/// needed.
		/// </summary>
		public bool NeedToRepair
		{
			get
			{
				return this.wear != 1f;
			}
		}

		public List<UpgradeData> Upgrades
		{
			get
			{
				return this.upgrades;
			}
			set
			{
				this.upgrades = value;
				Profile.SynchronizeWithPlayerPrefs(false);
			}
		}

		public float Wear
		{
			get
			{
				return this.wear;
			}
		}

		/// <summary>
		/// Skin arguments are plain ints cast to Skin, so 0 leaves a slot empty.
		/// </summary>
		public HelicopterData(HelicopterModelType helicopterModelType, List<UpgradeData> upgrades, bool isSelected, float wear = 1f, int flightSeconds = 0, int skin = 0, int skin1 = 0, int skin2 = 0, int skin3 = 0, int skin4 = 0, int skin5 = 0)
		{
			this.helicopterModelType = helicopterModelType;
			this.upgrades = upgrades;
			this.isSelected = isSelected;
			this.wear = wear;
			this.flightSeconds = flightSeconds;
			this.selectedSkin = (Skin)skin;
			this.skin1 = (Skin)skin1;
			this.skin2 = (Skin)skin2;
			this.skin3 = (Skin)skin3;
			this.skin4 = (Skin)skin4;
			this.skin5 = (Skin)skin5;
		}

		public Skin SelectedSkin
		{
			get
			{
				return this.selectedSkin;
			}
			set
			{
				this.selectedSkin = value;
				Profile.SynchronizeWithPlayerPrefs(false);
			}
		}

		/// <summary>
		/// On first read, copies the nonzero slots in order s1 to s5 into a cached list. After
		/// that, only AddSkinToCollection keeps the list in step, because it appends to it as well
		/// as filling a slot.
		/// </summary>
		public List<Skin> Skins
		{
			get
			{
				if (this.skins == null)
				{
					this.skins = new List<Skin>(5);
					if (this.skin1 != (Skin)0)
					{
						this.skins.Add(this.skin1);
					}
					if (this.skin2 != (Skin)0)
					{
						this.skins.Add(this.skin2);
					}
					if (this.skin3 != (Skin)0)
					{
						this.skins.Add(this.skin3);
					}
					if (this.skin4 != (Skin)0)
					{
						this.skins.Add(this.skin4);
					}
					if (this.skin5 != (Skin)0)
					{
						this.skins.Add(this.skin5);
					}
				}
				return this.skins;
			}
		}

		public int FlightSeconds
		{
			get
			{
				return this.flightSeconds;
			}
			// The difference from the stored value counts as newly flown time. It is added to the
			// pilot's total, and each 1200 seconds wears the helicopter by 1 percent. Example:
			// with wear 1.0, raising the value by 600 gives 0.5 percent, so wear becomes 0.995.
			set
			{
				int addedSeconds = value - this.flightSeconds;
				Profile.Pilot.AddFlightSeconds(addedSeconds);
				this.DecreaseWearByPercentage(addedSeconds / 1200f, false);
				this.flightSeconds = value;
				Profile.SynchronizeWithPlayerPrefs(false);
			}
		}

		/// <summary>
		/// Reads each helicopters/helicopter node under the pilot node. The selected attribute
		/// counts by its presence alone, whatever its value. Missing attributes keep the defaults.
		/// An attribute that TryParse cannot read leaves 0 in its variable, so an unreadable wear
		/// becomes 0. Nodes without a model attribute are skipped, a non-numeric model makes
		/// Convert.ToInt32 throw, and null input gives an empty list.
		/// </summary>
		public static List<HelicopterData> Deserialize(XmlNode pilotXmlNode)
		{
			List<HelicopterData> list = new List<HelicopterData>(30);
			if (pilotXmlNode != null)
			{
				XmlNodeList xmlNodeList = pilotXmlNode.SelectNodes(string.Format("{0}/{1}", "helicopters", "helicopter"));
				if (xmlNodeList != null)
				{
					foreach (XmlNode xmlNode in xmlNodeList)
					{
						if (xmlNode != null && xmlNode.Attributes != null)
						{
							bool isSelected = false;
							float wear = 1f;
							int flightSeconds = 0;
							int skin = 0;
							int skin1 = 0;
							int skin2 = 0;
							int skin3 = 0;
							int skin4 = 0;
							int skin5 = 0;
							if (xmlNode.Attributes["selected"] != null)
							{
								isSelected = true;
							}
							if (xmlNode.Attributes["wear"] != null)
							{
								float.TryParse(xmlNode.Attributes["wear"].Value, out wear);
							}
							if (xmlNode.Attributes["fsec"] != null)
							{
								int.TryParse(xmlNode.Attributes["fsec"].Value, out flightSeconds);
							}
							if (xmlNode.Attributes["s"] != null)
							{
								int.TryParse(xmlNode.Attributes["s"].Value, out skin);
							}
							if (xmlNode.Attributes["s1"] != null)
							{
								int.TryParse(xmlNode.Attributes["s1"].Value, out skin1);
							}
							if (xmlNode.Attributes["s2"] != null)
							{
								int.TryParse(xmlNode.Attributes["s2"].Value, out skin2);
							}
							if (xmlNode.Attributes["s3"] != null)
							{
								int.TryParse(xmlNode.Attributes["s3"].Value, out skin3);
							}
							if (xmlNode.Attributes["s4"] != null)
							{
								int.TryParse(xmlNode.Attributes["s4"].Value, out skin4);
							}
							if (xmlNode.Attributes["s5"] != null)
							{
								int.TryParse(xmlNode.Attributes["s5"].Value, out skin5);
							}
							if (xmlNode.Attributes["model"] != null)
							{
								HelicopterModelType helicopterModelType = (HelicopterModelType)Convert.ToInt32(xmlNode.Attributes["model"].Value);
								List<UpgradeData> upgrades = UpgradeData.Deserialize(xmlNode);
								list.Add(new HelicopterData(helicopterModelType, upgrades, isSelected, wear, flightSeconds, skin, skin1, skin2, skin3, skin4, skin5));
							}
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// A helicopter is marked selected only when pilotName is the current pilot and its model
		/// matches. Wear, flight time and skins take their defaults.
		/// </summary>
		public static List<HelicopterData> LoadFromProfile(string pilotName)
		{
			List<HelicopterData> list = new List<HelicopterData>(30);
			foreach (HelicopterModelType current in Player.AllPilots.GetHelicoptersForPilot(pilotName))
			{
				list.Add(new HelicopterData(current, UpgradeData.LoadFromProfile(pilotName, current), Player.CurrentPilot.Name == pilotName && Player.CurrentPilot.HelicopterModelType == current, 1f, 0, 0, 0, 0, 0, 0, 0));
			}
			// For any other pilot, the last helicopter is selected instead. This needs at least
			// one helicopter in the list, and it goes through the IsSelected setter, so the
			// profile is synced.
			if (Player.CurrentPilot.Name != pilotName)
			{
				list[list.Count - 1].IsSelected = true;
			}
			return list;
		}

		public static void SaveToProfile(string pilotName, List<HelicopterData> helicopters)
		{
			// Clears the pilot's stored helicopter info first, so the stored set ends up matching
			// the list exactly.
			Player.AllPilots.RemoveHelicopterInfoForPilot(pilotName);
			foreach (HelicopterData current in helicopters)
			{
				Player.AllPilots.AddHelicopterForPilot(pilotName, current.HelicopterModelType);
				UpgradeData.SaveToProfile(pilotName, current.HelicopterModelType, current.Upgrades);
			}
		}

		/// <summary>
		/// Writes one helicopter element per entry, with the upgrades as its inner XML, for example
		/// &lt;helicopter selected="" model="3" wear="0.9950" fsec="600" s="0"
		/// s1="2"&gt;...&lt;/helicopter&gt;. Wear is written to four decimals, and Deserialize
		/// reads this shape back.
		/// </summary>
		public static string Serialize(List<HelicopterData> helicopters)
		{
			StringBuilder stringBuilder = new StringBuilder(100);
			stringBuilder.Append(string.Format("<{0}>", "helicopters"));
			foreach (HelicopterData current in helicopters)
			{
				string text = current.IsSelected ? string.Format(" {0}=\"\"", "selected") : string.Empty;
				stringBuilder.Append(string.Format("<{0}{1} {2}=\"{3}\" {4}=\"{5}\" {6}=\"{7}\" {8}=\"{9}\"{10}>{11}</{0}>", new object[]
				{
					"helicopter",
					text,
					"model",
					(int)current.HelicopterModelType,
					"wear",
					current.Wear.ToString("0.0000"),
					"fsec",
					current.FlightSeconds,
					"s",
					(int)current.SelectedSkin,
					HelicopterData.GetSkinsStringSerialized(current),
					UpgradeData.Serialize(current.Upgrades)
				}));
			}
			stringBuilder.Append(string.Format("</{0}>", "helicopters"));
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Writes only the nonzero skin slots, since Deserialize treats absent slots as 0.
		/// </summary>
		private static string GetSkinsStringSerialized(HelicopterData helicopter)
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (helicopter.skin1 != (Skin)0)
			{
				stringBuilder.AppendFormat(" {0}=\"{1}\"", "s1", (int)helicopter.skin1);
			}
			if (helicopter.skin2 != (Skin)0)
			{
				stringBuilder.AppendFormat(" {0}=\"{1}\"", "s2", (int)helicopter.skin2);
			}
			if (helicopter.skin3 != (Skin)0)
			{
				stringBuilder.AppendFormat(" {0}=\"{1}\"", "s3", (int)helicopter.skin3);
			}
			if (helicopter.skin4 != (Skin)0)
			{
				stringBuilder.AppendFormat(" {0}=\"{1}\"", "s4", (int)helicopter.skin4);
			}
			if (helicopter.skin5 != (Skin)0)
			{
				stringBuilder.AppendFormat(" {0}=\"{1}\"", "s5", (int)helicopter.skin5);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Multiplies wear by (1 - percentage/100), so repeated wear compounds rather than
		/// subtracts: two 10 percent calls take 1.0 to 0.81. Syncing is optional so that the
		/// FlightSeconds setter can pass false and sync once itself.
		/// </summary>
		public void DecreaseWearByPercentage(float percentage, bool needToSynch = false)
		{
			this.wear *= 1f - percentage / 100f;
			if (needToSynch)
			{
				Profile.SynchronizeWithPlayerPrefs(false);
			}
		}

		/// <summary>
		/// The cost comes from MoneyHelper. If the pilot cannot afford it, nothing changes and
		/// false is returned.
		/// </summary>
		public bool Repair()
		{
			bool result = false;
			int costOfRepair = MoneyHelper.GetCostOfRepair();
			if (Profile.Pilot.Money >= costOfRepair)
			{
				// The on-demand flag is raised before money and wear change and lowered before the
				// single explicit sync below, so that sync runs with the flag cleared.
				Profile.SynchronizeWithPlayerPrefsOnDemandOnly = true;
				Profile.Pilot.Money -= costOfRepair;
				Profile.Pilot.Helicopter.wear = 1f;
				Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
				Profile.SynchronizeWithPlayerPrefs(false);
				result = true;
				StoreKitBinding.LogEvent("RepairHelicopter");
			}
			return result;
		}

		/// <summary>
		/// Returns false without changes when the pilot already has the skin or lacks the gold.
		/// Otherwise it adds the skin, makes it the selected skin and charges its price, setting
		/// and clearing the on-demand flag around the changes as Repair does.
		/// </summary>
		public bool BuySkin(Skin skinToBuy)
		{
			bool result = false;
			if (!SkinHelper.HasPilotSkin(skinToBuy))
			{
				int priceForSkin = SkinHelper.GetPriceForSkin(skinToBuy);
				if (Profile.Pilot.Gold >= priceForSkin)
				{
					Profile.SynchronizeWithPlayerPrefsOnDemandOnly = true;
					this.AddSkinToCollection(skinToBuy);
					Profile.Pilot.Helicopter.selectedSkin = skinToBuy;
					Profile.Pilot.Gold -= priceForSkin;
					Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
					Profile.SynchronizeWithPlayerPrefs(false);
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Appends to the cached Skins list and fills the first empty slot. When all five slots are
		/// taken, it throws ArgumentException.
		/// </summary>
		private void AddSkinToCollection(Skin skin)
		{
			Profile.Pilot.Helicopter.Skins.Add(skin);
			if (this.skin1 == (Skin)0)
			{
				this.skin1 = skin;
				return;
			}
			if (this.skin2 == (Skin)0)
			{
				this.skin2 = skin;
				return;
			}
			if (this.skin3 == (Skin)0)
			{
				this.skin3 = skin;
				return;
			}
			if (this.skin4 == (Skin)0)
			{
				this.skin4 = skin;
				return;
			}
			if (this.skin5 == (Skin)0)
			{
				this.skin5 = skin;
				return;
			}
			throw new ArgumentException("cant buy more than 5 skins");
		}
	}
}
