using System;
using System.Collections.Generic;
using System.Xml;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Network.Web;
using Assets.Scripts.World.Players.PilotData;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

/// <summary>
/// Reads and writes the profile xml kept under the "profile" key, stores it on the game's web
/// server and restores it from there, and moves an old-format profile into it.
/// </summary>
/// <remarks>
/// The root "profile" holds "pilots" (as PilotData writes them), "data" (the settings, one
/// attribute each) and "prices" (the PriceManager string as text).
/// The server keeps one profile per device id: a POST of the xml to
/// StoreProfileHandler?id=ID&amp;device=DEVICE (the Device name, shown in the top scores) is answered
/// "SUCCESS" when kept; a GET of GetProfileHandler?id=ID is answered with the kept xml,
/// or with nothing when none is kept.
/// </remarks>
public static class PlayerProfileHelper
{
    #region Constants and Fields

    private const string EmptyProfileXml = "<profile></profile>";

    /// <summary>
    /// The key under which the old format (Player) kept the names of its pilots.
    /// </summary>
    private const string OldPilotsNamesKey = "PilotsNames";

    private const string StoreSuccessAnswer = "SUCCESS";

    private const string TagData = "data";

    private const string TagPrices = "prices";

    private const string TagProfile = "profile";

    private const int WebRequestTimeoutSeconds = 20;

    private const string XmlDeclaration = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";

    /// <summary>
    /// Set while a restore is awaited, so that an automatic store does not overwrite the copy on
    /// the server before it is read back.
    /// </summary>
    private static bool isProfileRestoring;

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets a value indicating whether the server has kept the profile since the game started.
    /// </summary>
    public static bool IsProfileWasStoredThisRun { get; private set; }

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Stores the profile on the server without asking, when there is a pilot to store and no
    /// restore is awaited.
    /// </summary>
    public static void AutoStoreProfile()
    {
        if (!Profile.NoPilots && !isProfileRestoring)
        {
            StoreProfile(new object[] { false });
        }
    }

    /// <summary>
    /// Gets the settings of the profile: the attributes of its "data" element.
    /// </summary>
    public static Dictionary<string, string> DeserializeProfileData(XmlNode profileNode)
    {
        var profileData = new Dictionary<string, string>();
        XmlNode dataNode = profileNode.SelectSingleNode(TagData);
        if (dataNode != null)
        {
            foreach (XmlAttribute attribute in dataNode.Attributes)
            {
                profileData[attribute.Name] = attribute.Value;
            }
        }

        return profileData;
    }

    /// <summary>
    /// Gets the prices string kept in the profile, or an empty string.
    /// </summary>
    public static string DeserializePricesString(XmlNode profileNode)
    {
        XmlNode pricesNode = profileNode.SelectSingleNode(TagPrices);
        return pricesNode != null ? pricesNode.InnerText : string.Empty;
    }

    /// <summary>
    /// Builds the whole profile xml, the form kept under the "profile" key and on the server.
    /// </summary>
    public static string GenerateProfileXmlForStorringOnPlayerPrefs(List<PilotData> pilots, Dictionary<string, string> data, string prices)
    {
        // The elements escape the settings and the prices; the pilots are written by PilotData.
        var document = new XmlDocument();
        XmlElement dataElement = document.CreateElement(TagData);
        foreach (KeyValuePair<string, string> item in data)
        {
            dataElement.SetAttribute(item.Key, item.Value);
        }

        XmlElement pricesElement = document.CreateElement(TagPrices);
        pricesElement.InnerText = prices;

        return string.Format(
            "{0}<{1}>{2}{3}{4}</{1}>",
            XmlDeclaration,
            TagProfile,
            PilotData.Serialize(pilots),
            dataElement.OuterXml,
            pricesElement.OuterXml);
    }

    /// <summary>
    /// Gets the "profile" node of the given xml; an empty xml gives a profile without pilots.
    /// </summary>
    public static XmlNode GetProfileXmlNode(string xml)
    {
        var document = new XmlDocument();
        document.LoadXml(string.IsNullOrEmpty(xml) ? EmptyProfileXml : xml);
        return document.SelectSingleNode(TagProfile);
    }

    /// <summary>
    /// Moves the pilots of the old format (one PlayerPrefs key for each value, read through
    /// Player) into the profile, and then removes them from the old format, so it happens once.
    /// </summary>
    public static void MigrateFromOldProfile()
    {
        // Read directly, because Player fails on an absent name list.
        if (PlayerPrefs.HasKey(OldPilotsNamesKey))
        {
            string selectedPilotName = Player.CurrentPilot.Name;
            foreach (string pilotName in Player.AllPilots.GetPilotsNames())
            {
                var pilot = new PilotData(pilotName, pilotName == selectedPilotName);
                pilot.Money = Player.AllPilots.GetMoneyForPilot(pilotName);
                pilot.Experience = Player.AllPilots.GetExperienceForPilot(pilotName);
                pilot.Frags = Player.AllPilots.GetFragsNumberForPilot(pilotName);

                // HelicopterData.LoadFromProfile fails for a pilot without helicopters.
                if (Player.AllPilots.GetHelicoptersForPilot(pilotName).Length > 0)
                {
                    pilot.BoughtHelicopters = HelicopterData.LoadFromProfile(pilotName);
                }

                pilot.CompletedMissions = MissionData.LoadFromProfile(pilotName);
                Profile.Pilots.Add(pilot);
            }

            Player.AllPilots.RemovePilotsInfo();
            Profile.SynchronizeWithPlayerPrefs(true);
        }
    }

    /// <summary>
    /// Replaces the profile with the one kept on the server.
    /// </summary>
    /// <param name="isAskedByPlayer">
    /// True when the player asked for it: the player confirms first if pilots would be replaced,
    /// and is told the result. False for the automatic restores, which are silent.
    /// </param>
    public static void RestoreProfile(bool isAskedByPlayer)
    {
        if (isAskedByPlayer && !Profile.NoPilots)
        {
            string question = LocalizationManager.ToLocalizedString(LocalizationKey.WouldYouLikeToRestore1);
            string lastStoredTime = Profile.ProfileData.ProfileLastTimeSynchronized;
            if (!string.IsNullOrEmpty(lastStoredTime))
            {
                question += " " + string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.WouldYouLikeToRestore2), lastStoredTime);
            }

            AlertHelper.AddAlert(
                LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation),
                question,
                true,
                RequestProfile,
                new object[] { true },
                ResetStoreRestorePressed,
                null);
        }
        else
        {
            RequestProfile(new object[] { isAskedByPlayer });
        }
    }

    /// <summary>
    /// Sends the profile to the server.
    /// </summary>
    /// <param name="parameters">
    /// One bool: true when the player asked for it and is told the result; false for a silent
    /// store.
    /// </param>
    public static void StoreProfile(object[] parameters)
    {
        bool isAskedByPlayer = (bool)parameters[0];

        // The copy sent already holds its time of storing, the time the profile gets on success.
        string storedTime = DateTime.Now.ToString();
        var data = new Dictionary<string, string>(Profile.ProfileDataDictionary);
        data[Profile.ProfileData.Keys.ProfileLastTimeSynchronized] = storedTime;
        string xml = GenerateProfileXmlForStorringOnPlayerPrefs(Profile.Pilots, data, Profile.GetPricesStringFromProfile());

        WebRequestManager.AddWebRequest(
            GetProfileUrl(Options.StoreProfileHandler) + "&device=" + Version.Device,
            xml,
            WebRequestTimeoutSeconds,
            (sender, result) =>
            {
                OnStoreProfileEnd(result, storedTime, isAskedByPlayer);
            });
    }

    /// <summary>
    /// Asks the player to confirm storing the profile on the server, then stores it.
    /// </summary>
    public static void StoreProfileConfirm()
    {
        AlertHelper.AddAlert(
            LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation),
            string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.WouldYouLikeToStore), Profile.PilotsCount),
            true,
            StoreProfile,
            new object[] { true },
            ResetStoreRestorePressed,
            null);
    }

    #endregion

    #region Methods

    private static string GetProfileUrl(string handler)
    {
        return handler + "?id=" + Uri.EscapeDataString(Options.DeviceUniqueId);
    }

    /// <summary>
    /// The answer is the kept xml, empty when nothing is kept, or an error text of the request.
    /// </summary>
    private static void OnRestoreProfileEnd(string result, bool isAskedByPlayer)
    {
        isProfileRestoring = false;

        LocalizationKey message = LocalizationKey.Done;
        if (string.IsNullOrEmpty(result))
        {
            message = LocalizationKey.NoProfilesToRestore;
        }
        else
        {
            XmlNode restoredProfileNode = null;
            try
            {
                restoredProfileNode = GetProfileXmlNode(result);
            }
            catch (XmlException)
            {
            }

            if (restoredProfileNode == null)
            {
                message = LocalizationKey.RestorringFailed;
            }
            else
            {
                List<PilotData> restoredPilots = PilotData.Deserialize(restoredProfileNode);
                if (restoredPilots.Count == 0)
                {
                    message = LocalizationKey.NoProfilesToRestore;
                }
                else
                {
                    ReplaceProfile(restoredPilots, DeserializeProfileData(restoredProfileNode));
                }
            }
        }

        if (isAskedByPlayer)
        {
            AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(message));
        }

        GuiMenuProfile.ResetStoreRestorePressed();
    }

    private static void OnStoreProfileEnd(string result, string storedTime, bool isAskedByPlayer)
    {
        bool isStored = result == StoreSuccessAnswer;
        if (isStored)
        {
            IsProfileWasStoredThisRun = true;
            Profile.ProfileData.ProfileLastTimeSynchronized = storedTime;
        }

        // Only the player's own store disables the profile screen's buttons.
        if (isAskedByPlayer)
        {
            AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(isStored ? LocalizationKey.StoredSuccessfully : LocalizationKey.StorringFailed));
            GuiMenuProfile.ResetStoreRestorePressed();
        }
    }

    /// <summary>
    /// Profile keeps its lists and its selected pilot once loaded, so they are replaced in place,
    /// and the selected pilot is set through Pilot, which also saves the whole profile.
    /// </summary>
    private static void ReplaceProfile(List<PilotData> restoredPilots, Dictionary<string, string> restoredData)
    {
        Profile.Pilots.Clear();
        Profile.Pilots.AddRange(restoredPilots);

        Profile.ProfileDataDictionary.Clear();
        foreach (KeyValuePair<string, string> item in restoredData)
        {
            Profile.ProfileDataDictionary.Add(item.Key, item.Value);
        }

        PilotData selectedPilot = restoredPilots.Find(pilot => pilot.IsSelected);
        Profile.Pilot = selectedPilot ?? restoredPilots[0];
    }

    private static void RequestProfile(object[] parameters)
    {
        bool isAskedByPlayer = (bool)parameters[0];
        isProfileRestoring = true;

        WebRequestManager.AddWebRequest(
            GetProfileUrl(Options.GetProfileHandler),
            WebRequestTimeoutSeconds,
            (sender, result) =>
            {
                OnRestoreProfileEnd(result, isAskedByPlayer);
            });
    }

    private static void ResetStoreRestorePressed(object[] parameters)
    {
        GuiMenuProfile.ResetStoreRestorePressed();
    }

    #endregion
}
