/*
 * Holds the player profile as one XML string, read from PlayerPrefs or, on an auto-loaded server,
 * from an embedded default. The string is parsed lazily into a node, a pilot list and a key/value
 * settings dictionary. Callers change the pilot objects and the dictionary in memory.
 * SynchronizeWithPlayerPrefs then rebuilds the whole XML from them and writes it back, unless
 * on-demand mode is set, in which case Update flushes it every few seconds. ProfileData gives
 * typed, range-checked settings over the dictionary, and a changed value triggers a sync.
 * ProfileHelicopterHelper buys, sells and cycles the selected pilot's helicopters and syncs after
 * each change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Device;
using Assets.Scripts.Utils;
using Assets.Scripts.World.Players.PilotData;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;

/// <summary>
/// Class that represents the profile of the player as a part of profile
/// that represent all pilots, data about them and parameters.
/// </summary>
public static class Profile
{
    /// <summary>
    /// Used in place of PlayerPrefs when AutoLoadedServer.IsAutoLoadedServer is set. It holds one
    /// selected pilot with one selected helicopter, plus a data element whose attribute names match
    /// ProfileData.Keys.
    /// </summary>
    private const string AutoLoadedServerDefaultProfile = "<?xml version=\"1.0\" encoding=\"utf-8\"?><profile>\r\n  <pilots>\r\n    <pilot selected=\"\" name=\"Server\" money=\"5000\" xp=\"0\" frags=\"0\" cs=\"0\" ds=\"0\" fob=\"0\" fop=\"0\" fsec=\"0\">\r\n      <helicopters>\r\n        <helicopter selected=\"\" model=\"0\" wear=\"0.9801\" fsec=\"0\">\r\n          <upgrades></upgrades>\r\n        </helicopter>\r\n      </helicopters>\r\n      <missions>\r\n        <mission key=\"Learning\" level=\"50\"></mission>\r\n      </missions>\r\n    </pilot>\r\n  </pilots>\r\n  <data aa=\"-0.65\" ahs=\"3.5\" avs=\"2.5\" cx=\"0\" cy=\"0\" cz=\"0\" ct=\"0\" lang=\"0\" mus=\"0.97\" sound=\"0.37\" news=\"1\" synch=\"8/31/2011 1:04:19 PM\"></data>\r\n</profile>";
    /// <summary>
    /// PlayerPrefs key under which the whole profile XML is stored as one string.
    /// </summary>
    private const string KeyProfile = "profile";
    /// <summary>
    /// Interval for the periodic flush in Update. The timer is ticked with Time.deltaTime, so this
    /// is in the same units, seconds.
    /// </summary>
    private const float TimeToStoreToPlayerPrefs = 10;
    
    /// <summary>
    /// Gets xml structure of profile.
    /// </summary>
    /// <remarks>
    /// Profile include: list of pilots (helicopters, missions and so on) and
    /// profile params (music volume and so on).
    /// </remarks>
    private static string xml;
    /// <summary>
    /// Parsed form of xml. ResetCachedData clears only this cache, so the next access re-parses the
    /// string most recently written.
    /// </summary>
    private static XmlNode profileXmlNode;
    /// <summary>
    /// Built once from the node and then kept. Changes to these PilotData objects stay only in
    /// memory until a sync serializes them.
    /// </summary>
    private static List<PilotData> pilots;
    /// <summary>
    /// Cached selected pilot. Both the Pilot setter and EnsureOneSelectedPilot fill it.
    /// </summary>
    private static PilotData currentPilot;
    /// <summary>
    /// Settings as attribute-name/value strings. ProfileData reads and writes it, and every sync
    /// serializes it.
    /// </summary>
    private static Dictionary<string, string> profileData;
    
    /// <summary>
    /// Drives the periodic flush in Update while SynchronizeWithPlayerPrefsOnDemandOnly is true.
    /// </summary>
    private static readonly ActionTimer storeToPlayerPrefsTimer = new ActionTimer(TimeToStoreToPlayerPrefs);

    /// <summary>
    /// Gets index of pilot.
    /// </summary>
    /// <value>Index of pilot.</value>
    public static int IndexOfPilot
    {
        // The loop has no break, so the last matching index wins. If no pilot matches, the result
        // is Count - 1. For example, 3 pilots with none selected gives 2, and an empty list gives
        // -1.
        get
        {
            int index = Pilots.Count - 1;
            for (int i = 0; i < Pilots.Count; i++)
            {
                if (object.Equals(Pilot, Pilots[i]))
                {
                    index = i;
                }
            }

            return index;
        }
    }

    /// <summary>
    /// Gets a value indicating whether profile has pilots.
    /// </summary>
    /// <value><c>true</c> if profile has no pilots; otherwise, <c>false</c>.</value>
    public static bool NoPilots
    {
        get
        {
            return PilotsCount == 0;
        }
    }

    /// <summary>
    /// Gets or sets selected pilot.
    /// </summary>
    /// <value>The pilot.</value>
    public static PilotData Pilot
    {
        get
        {
            // The list is searched only while the cache is empty. If several pilots are flagged,
            // the last one wins. If none is flagged, the cache stays null and is searched again on
            // the next access.
            if (currentPilot == null)
            {
                foreach (PilotData pilot in Pilots)
                {
                    if (pilot.IsSelected)
                    {
                        currentPilot = pilot;
                    }
                }
            }

            return currentPilot;
        }

        set
        {
            // All flags are cleared before the new pilot is marked, so only one pilot stays
            // selected. Passing true makes the sync run EnsureOneSelectedPilot before the XML is
            // written.
            foreach (PilotData pilot in Pilots)
            {
                pilot.IsSelected = false;
            }

            value.IsSelected = true;
            currentPilot = value;
            SynchronizeWithPlayerPrefs(true);
        }
    }

    /// <summary>
    /// Gets list of all pilots in profile.
    /// </summary>
    /// <value>List of all pilots.</value>
    public static List<PilotData> Pilots
    {
        get
        {
            // The first access parses pilots from ProfileXmlNode. Later accesses return the same
            // list even after the node is reparsed.
            if (pilots == null)
            {
                pilots = PilotData.Deserialize(ProfileXmlNode);
            }

            return pilots;
        }
    }

    /// <summary>
    /// Gets pilots count.
    /// </summary>
    /// <value>Pilots count.</value>
    public static int PilotsCount
    {
        get
        {
            return Pilots.Count;
        }
    }

    /// <summary>
    /// Gets dictionary with "key" as a key and data as a value.
    /// </summary>
    /// <value>Dictionary with "key" as a key and data as a value.</value>
    public static Dictionary<string, string> ProfileDataDictionary
    {
        get
        {
            if (profileData == null)
            {
                // Parsed once, like pilots. The Set methods in ProfileData change this same
                // dictionary, and syncs serialize it.
                profileData = PlayerProfileHelper.DeserializeProfileData(ProfileXmlNode);
            }

            return profileData;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether to synchronize profile with 
    /// PlayerPrefs on demand only.
    /// </summary>
    /// <value>
    /// <c>true</c> if synchronize with PlayerPrefs on demand only; 
    /// otherwise, <c>false</c>.
    /// </value>
    public static bool SynchronizeWithPlayerPrefsOnDemandOnly
    {
        // While true, SynchronizeWithPlayerPrefs does nothing. Update and SetDafaults clear it for
        // a moment to force one write.
        get;
        set;
    }

    private static XmlNode ProfileXmlNode
    {
        get
        {
            // Re-created from Xml after ResetCachedData, so it always reflects the last string
            // stored.
            if (profileXmlNode == null)
            {
                profileXmlNode = PlayerProfileHelper.GetProfileXmlNode(Xml);
            }

            return profileXmlNode;
        }
    }

    private static string Xml
    {
        get
        {
            // The source is chosen on the first read only: the embedded default on an auto-loaded
            // server, otherwise PlayerPrefs.
            if (xml == null)
            {
                if (AutoLoadedServer.IsAutoLoadedServer)
                {
                    xml = Profile.AutoLoadedServerDefaultProfile;
                }
                else
                {
                    // When nothing is stored yet, the profile starts as an empty string.
                    xml = PlayerPrefsHelper.GetString(
                        KeyProfile, 
                        string.Empty, 
                        true);
                }
            }

            return xml;
        }

        set
        {
            // The in-memory copy is always replaced. The auto-loaded server never writes to
            // PlayerPrefs, so its changes last only while the process runs.
            xml = value;
            if (!AutoLoadedServer.IsAutoLoadedServer)
            {
                PlayerPrefsHelper.SetString(KeyProfile, value, true);
            }
        }
    }

    /// <summary>
    /// Synchronize profile with PlayerPrefs.
    /// </summary>
    /// <remarks>
    /// This method should be called immediately when profile is going to be changed
    /// or when profile was changed.
    /// If you need to change profile on level loaded (so, you should check 
    /// SynchronizeOnDemandOnly field fist and continue execution only when field is false) 
    /// if there is possablity of fps loss on level load.
    /// Useful when application is going to be adsorbed by iPhone, for example, 
    /// because there wouldnt be any data lost.
    /// </remarks>
    public static void SynchronizeWithPlayerPrefs(bool needToEnsureOneSelectedPilot = false)
    {
        // In on-demand mode the call returns without writing anything; changes wait for Update or
        // an explicit flush.
        if (!SynchronizeWithPlayerPrefsOnDemandOnly)
        {
            if (needToEnsureOneSelectedPilot)
            {
                EnsureOneSelectedPilot();
            }

            // Prices are read from the current node before Xml is replaced, so they carry over
            // unchanged into the new XML.
            Xml = PlayerProfileHelper.GenerateProfileXmlForStorringOnPlayerPrefs(Pilots, ProfileDataDictionary, GetPricesStringFromProfile());
            // Only the node cache is dropped. The pilots and settings objects already in memory
            // stay in use, and the next price read parses the new string.
            ResetCachedData();
        }
    }

    /// <summary>
    /// Synchronize profile with PlayerPrefs immediately and sets
    /// SynchronizeOnDemandOnly to false
    /// </summary>
    public static void SynchronizeWithPlayerPrefsImmediately()
    {
        // The flag is cleared for good, unlike in Update, so later changes sync at once again.
        SynchronizeWithPlayerPrefsOnDemandOnly = false;
        SynchronizeWithPlayerPrefs();
    }

    public static void Update()
    {
        // we want to store profile from time to time
        if (SynchronizeWithPlayerPrefsOnDemandOnly &&
            storeToPlayerPrefsTimer.Tick(Time.deltaTime))
        {
            // The flag is lifted only for this one call so that the write is not skipped, then
            // restored. Resetting the timer starts the next interval from now. The timer is ticked
            // only while on-demand mode is on, so time spent in immediate mode does not count
            // toward a flush.
            SynchronizeWithPlayerPrefsOnDemandOnly = false;
            SynchronizeWithPlayerPrefs();
            SynchronizeWithPlayerPrefsOnDemandOnly = true;
            storeToPlayerPrefsTimer.ResetTimer();
        }
    }

    public static string GetPricesStringFromProfile()
    {
        // Reads from the cached node, which reflects the last XML stored, not changes still held
        // in memory.
        return PlayerProfileHelper.DeserializePricesString(ProfileXmlNode);
    }

    public static void StorePrices(string prices)
    {
        // Works like a sync but replaces the prices. It ignores the on-demand flag and does not
        // check the pilot selection.
        Xml = PlayerProfileHelper.GenerateProfileXmlForStorringOnPlayerPrefs(Pilots, ProfileDataDictionary, prices);
        ResetCachedData();
    }

    private static void EnsureOneSelectedPilot()
    {
        // Keeps the first flagged pilot and clears any later flags; for example, flags at indexes
        // 1 and 3 leave only 1. The kept pilot is cached as the current one.
        bool isAnyPilotSelected = false;
        foreach (PilotData pilot in Pilots)
        {
            if (pilot.IsSelected)
            {
                if (isAnyPilotSelected)
                {
                    pilot.IsSelected = false;
                }
                else
                {
                    currentPilot = pilot;
                    isAnyPilotSelected = true;
                }
            }
        }

        if (!isAnyPilotSelected && Pilots.Count > 0)
        {
            // Assigning through the Pilot setter marks the pilot and starts a nested sync, which
            // finds this pilot selected and so does not recurse again. With an empty list nothing
            // is selected.
            Pilot = Pilots[0];
            Pilot.IsSelected = true;
        }
    }

    private static void ResetCachedData()
    {
        profileXmlNode = null;
    }

    /// <summary>
    /// Some other data of profile.
    /// </summary>
    public static class ProfileData
    {
        /// <summary>
        /// Gets or sets the accelerometer angle.
        /// </summary>
        public static float AccelerometerAngle
        {
            get
            {
                return GetFloat(ProfileData.Keys.AccelerometerAngle, ProfileData.Defaults.AccelerometerAngle);
            }
            set
            {
                // Values outside -1 to 1 are ignored without error, and the stored value stays as
                // it was.
                if (value >= -1 && value <= 1)
                {
                    SetFloat(ProfileData.Keys.AccelerometerAngle, value, ProfileData.Defaults.AccelerometerAngle);
                }
            }
        }

        /// <summary>
        /// Gets or sets the accelerometer horizontal sensitivity.
        /// </summary>
        public static float AccelerometerHorizontalSensitivity
        {
            get
            {
                return GetFloat(ProfileData.Keys.AccelerometerHorizontalSensitivity, ProfileData.Defaults.AccelerometerHorizontalSensitivity);
            }
            set
            {
                // Values outside 1 to 8 are ignored without error.
                if (value >= 1 && value <= 8)
                {
                    SetFloat(ProfileData.Keys.AccelerometerHorizontalSensitivity, value, ProfileData.Defaults.AccelerometerHorizontalSensitivity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the accelerometer vertical sensitivity.
        /// </summary>
        public static float AccelerometerVerticalSensitivity
        {
            get
            {
                return GetFloat(ProfileData.Keys.AccelerometerVerticalSensitivity, ProfileData.Defaults.AccelerometerVerticalSensitivity);
            }
            set
            {
                // Same 1 to 8 range as the horizontal sensitivity; other values are ignored.
                if (value >= 1 && value <= 8)
                {
                    SetFloat(ProfileData.Keys.AccelerometerVerticalSensitivity, value, ProfileData.Defaults.AccelerometerVerticalSensitivity);
                }
            }
        }

        /// <summary>
        /// Gets or sets device calibration.
        /// </summary>
        public static Vector3 Calibration
        {
            get
            {
                float x = 0, 
                      y = 0, 
                      z = 0;

                // The default for each axis is the live accelerometer reading. So an axis never
                // calibrated returns the current tilt, and each axis falls back on its own.
                x = GetFloat(Keys.CalibrationX, Input.acceleration.x);
                y = GetFloat(Keys.CalibrationY, Input.acceleration.y);
                z = GetFloat(Keys.CalibrationZ, Input.acceleration.z);
                return new Vector3(x, y, z);
            }

            set
            {
                float xDefault = 0, 
                      yDefault = 0, 
                      zDefault = 0;

                xDefault = Input.acceleration.x;
                yDefault = Input.acceleration.y;
                zDefault = Input.acceleration.z;

                // The live reading is also the default used for change detection. So with no
                // stored value, a sync happens only if the new value differs from the current
                // tilt.
                SetFloat(Keys.CalibrationX, value.x, xDefault);
                SetFloat(Keys.CalibrationY, value.y, yDefault);
                SetFloat(Keys.CalibrationZ, value.z, zDefault);
            }
        }

        public static int ControlType
        {
            get
            {
                return GetInt(Keys.ControlType, ProfileData.Defaults.ControlType);
            }
            set
            {
                // Only 0 or 1 is stored; any other value leaves the setting unchanged.
                if (value == 0 || value == 1)
                {
                    SetInt(Keys.ControlType, value, ProfileData.Defaults.ControlType);
                }
            }
        }

        public static Device Device
        {
            get
            {
                // The stored number is cast back without checking it; Version.Device is used when
                // the key is absent.
                return (Device)GetInt(Keys.Device, (int)Version.Device);
            }

            set
            {
                SetInt(Keys.Device, (int)value, (int)Version.Device);
            }
        }

        public static VersionType EffectiveVersionType
        {
            get
            {
                // "ver" is the same string as Keys.VersionType.
                return (VersionType)GetInt("ver", (int)Options.GameVersionTypeByBundle);
            }

            set
            {
                SetInt("ver", (int)value, (int)Options.GameVersionTypeByBundle);
                // This runs after SetInt, which has already synced if the value changed.
                PlayerProfileHelper.AutoStoreProfile();
            }
        }

        public static float JoystickSensitivity
        {
            get
            {
                return GetFloat(ProfileData.Keys.JoystickSensitivity, ProfileData.Defaults.JoystickSensitivity);
            }
            set
            {
                // Values outside 0 to 1 are ignored.
                if (value >= 0f && value <= 1f)
                {
                    SetFloat(ProfileData.Keys.JoystickSensitivity, value, ProfileData.Defaults.JoystickSensitivity);
                }
            }
        }

        public static Language Language
        {
            get
            {
                return (Language)GetInt(ProfileData.Keys.Language, (int)Defaults.Language);
            }

            set
            {
                SetInt(ProfileData.Keys.Language, (int)value, (int)Defaults.Language);
            }
        }

        /// <summary>
        /// Gets or sets the mouse sensitivity.
        /// </summary>
        public static float MouseSensitivity
        {
            get
            {
                return GetFloat(ProfileData.Keys.MouseSensitivity, ProfileData.Defaults.MouseSensitivity);
            }
            set
            {
                // The lower bound is 0.1, so a mouse sensitivity of zero cannot be stored.
                if (value >= 0.1f && value <= 1f)
                {
                    SetFloat(ProfileData.Keys.MouseSensitivity, value, ProfileData.Defaults.MouseSensitivity);
                }
            }
        }

        /// <summary>
        /// Gets or sets the music volume.
        /// </summary>
        public static float MusicVolume
        {
            get
            {
                return GetFloat(Keys.MusicVolume, ProfileData.Defaults.SoundVolume);
            }
            set
            {
                if (value >= 0f && value <= 1f)
                {
                    // The value is cut to two decimals before storing; for example, 0.379 becomes
                    // (int)37.9 = 37, stored as 0.37. The AudioSource below still gets the uncut
                    // value.
                    float volume = ((int)(value * 100)) / 100f;
                    SetFloat(Keys.MusicVolume, volume, ProfileData.Defaults.SoundVolume);

                    // The audio source is updated only when the main camera has one; the stored
                    // volume is written either way.
                    if (Camera.main.GetComponent<AudioSource>() != null)
                    {
                        Camera.main.GetComponent<AudioSource>().volume = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the profile last time when synchronized.
        /// </summary>
        public static string ProfileLastTimeSynchronized
        {
            get
            {
                // With no stored value this returns the empty string.
                return GetString(Keys.ProfileLastTimeSynchronized, string.Empty);
            }

            set
            {
                SetString(Keys.ProfileLastTimeSynchronized, value, string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the FB player name.
        /// </summary>
        public static string FacebookName
        {
            get
            {
                return GetString(Keys.FacebookName, string.Empty);
            }

            set
            {
                SetString(Keys.FacebookName, value, string.Empty);
            }
        }

        public static string FacebookLink
        {
            get
            {
                return GetString(Keys.FacebookLink, string.Empty);
            }

            set
            {
                SetString(Keys.FacebookLink, value, string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the time when rate suggestion was showed last time.
        /// Needed to determine time to show next suggestion
        /// </summary>
        public static string RateSuggestionShowedLastTime
        {
            get
            {
                return GetString(Keys.SuggestionForRateLastTime, string.Empty);
            }

            set
            {
                SetString(Keys.SuggestionForRateLastTime, value, string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the version of game where rate sugesstion was showed last time.
        /// Needed to determine if to show new suggestion pop up
        /// </summary>
        public static string RateSuggestionShowedVersion
        {
            get
            {
                return GetString(Keys.SuggestionForRate, string.Empty);
            }

            set
            {
                SetString(Keys.SuggestionForRate, value, string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the sound volume.
        /// </summary>
        public static float SoundVolume
        {
            get
            {
                return GetFloat(Keys.SoundVolume, ProfileData.Defaults.SoundVolume);
            }
            set
            {
                if (value >= 0f && value <= 1f)
                {
                    // Same two-decimal cut as the music volume; AudioListener gets the uncut
                    // value.
                    float volume = ((int)(value * 100)) / 100f;
                    SetFloat(Keys.SoundVolume, volume, ProfileData.Defaults.SoundVolume);
                    AudioListener.volume = value;
                    // A volume of exactly 0 turns AudioManager.CanPlay off, and any other accepted
                    // value turns it back on.
                    AudioManager.CanPlay = value == 0 ? false : true;
                }
            }
        }

        public static bool UseHitEffects
        {
            get
            {
                // Stored as "1" or "0"; see GetBool for how other text is read.
                return GetBool(ProfileData.Keys.UseHitEffects, ProfileData.Defaults.UseHitEffects);
            }
            set
            {
                SetBool(ProfileData.Keys.UseHitEffects, value, ProfileData.Defaults.UseHitEffects);
            }
        }

        public static bool HideChat
        {
            get
            {
                return GetBool(ProfileData.Keys.HideChat, ProfileData.Defaults.HideChat);
            }
            set
            {
                SetBool(ProfileData.Keys.HideChat, value, ProfileData.Defaults.HideChat);
            }
        }

        /// <summary>
        /// Sets the data to defaults.
        /// </summary>
        /// <remarks>
        /// Need to store profile only once.
        /// </remarks>
        public static void SetDafaults()
        {
            // The flag makes each setter below update the dictionary without writing. The flag is
            // then cleared and a single sync writes everything. Calibration, Device and
            // JoystickSensitivity are not reset here.
            Profile.SynchronizeWithPlayerPrefsOnDemandOnly = true;
            Language = ProfileData.Defaults.Language;
            SoundVolume = ProfileData.Defaults.SoundVolume;
            MusicVolume = ProfileData.Defaults.MusicVolume;
            ControlType = ProfileData.Defaults.ControlType;
            AccelerometerAngle = ProfileData.Defaults.AccelerometerAngle;
            AccelerometerHorizontalSensitivity = ProfileData.Defaults.AccelerometerHorizontalSensitivity;
            AccelerometerVerticalSensitivity = ProfileData.Defaults.AccelerometerVerticalSensitivity;
            MouseSensitivity = ProfileData.Defaults.MouseSensitivity;
            UseHitEffects = ProfileData.Defaults.UseHitEffects;
            HideChat = ProfileData.Defaults.HideChat;

            // Runs after Language has been set above and before the final sync, so whatever it
            // changes is part of that one write.
            LanguageHelper.SetDefaultLanguage();
            Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
            Profile.SynchronizeWithPlayerPrefs();
        }

        /// <summary>
        /// A stored "1" gives true. Any other stored text, including text that does not parse,
        /// gives false rather than the default.
        /// </summary>
        private static bool GetBool(string key, bool defaultValue = false)
        {
            bool value;
            if (Profile.ProfileDataDictionary.ContainsKey(key))
            {
                int profileValue = 0; 
                int.TryParse(Profile.ProfileDataDictionary[key], out profileValue);
                value = profileValue == 1;
            }
            else
            {
                value = defaultValue;
            }
            
            return value;
        }
        
        /// <summary>
        /// If the stored text does not parse, the result is 0, not defaultValue, because TryParse
        /// sets the out value to 0 on failure.
        /// </summary>
        private static float GetFloat(string key, float defaultValue = 0)
        {
            float value;
            if (Profile.ProfileDataDictionary.ContainsKey(key))
            {
                float.TryParse(Profile.ProfileDataDictionary[key], out value);
            }
            else
            {
                value = defaultValue;
            }

            return value;
        }
        
        /// <summary>
        /// As in GetFloat, stored text that does not parse yields 0 rather than the default.
        /// </summary>
        private static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            if (Profile.ProfileDataDictionary.ContainsKey(key))
            {
                int.TryParse(Profile.ProfileDataDictionary[key], out value);
            }
            else
            {
                value = defaultValue;
            }

            return value;
        }

        /// <summary>
        /// The stored string is returned as is, so an empty stored value wins over the default.
        /// </summary>
        private static string GetString(string key, string defaultValue)
        {
            string value;
            if (Profile.ProfileDataDictionary.ContainsKey(key))
            {
                value = Profile.ProfileDataDictionary[key];
            }
            else
            {
                value = defaultValue;
            }

            return value;
        }
        
        private static void SetBool(string key, bool value, bool defaultValue = false)
        {
            // The comparison runs before the write. If the key is absent, the new value is
            // compared with the default. For example, setting true when the key is absent and the
            // default is true adds "1" but does not sync.
            bool valueChanged = (value != GetBool(key, defaultValue));

            if (Profile.ProfileDataDictionary.ContainsKey(key))
            {
                Profile.ProfileDataDictionary[key] = value ? "1" : "0";
            }
            else
            {
                Profile.ProfileDataDictionary.Add(key, value ? "1" : "0");
            }
            
            if (valueChanged)
            {
                Profile.SynchronizeWithPlayerPrefs();
            }
        }

        private static void SetFloat(string key, float value, float defaultValue = 0)
        {
            // The change check happens first, as in SetBool, so writing back the same value stores
            // it without a sync.
            bool valueChanged = (value != GetFloat(key, defaultValue));

            if (Profile.ProfileDataDictionary.ContainsKey(key))
            {
                // The key is written even when the value is unchanged, so the key becomes explicit
                // in the next XML produced.
                Profile.ProfileDataDictionary[key] = value.ToString();
            }
            else
            {
                Profile.ProfileDataDictionary.Add(key, value.ToString());
            }

            if (valueChanged)
            {
                Profile.SynchronizeWithPlayerPrefs();
            }
        }

        private static void SetInt(string key, int value, int defaultValue = 0)
        {
            // Same pattern as SetFloat: compare with the current or default value, write the key
            // always, and sync only on a change.
            bool valueChanged = (value != GetInt(key, defaultValue));

            if (Profile.ProfileDataDictionary.ContainsKey(key))
            {
                Profile.ProfileDataDictionary[key] = value.ToString();
            }
            else
            {
                Profile.ProfileDataDictionary.Add(key, value.ToString());
            }

            if (valueChanged)
            {
                Profile.SynchronizeWithPlayerPrefs();
            }
        }
        
        private static void SetString(string key, string value, string defaultValue)
        {
            // An empty or null value is stored like any other string; a sync happens only if it
            // differs from the current value.
            bool valueChanged = value != GetString(key, defaultValue);

            if (Profile.ProfileDataDictionary.ContainsKey(key))
            {
                Profile.ProfileDataDictionary[key] = value;
            }
            else
            {
                Profile.ProfileDataDictionary.Add(key, value);
            }

            if (valueChanged)
            {
                Profile.SynchronizeWithPlayerPrefs();
            }
        }

        /// <summary>
        /// Default settings of profile.
        /// </summary>
        public static class Defaults
        {
            /// <summary>
            /// These are mutable static fields, so changing one alters the fallback value for every
            /// getter and for SetDafaults.
            /// </summary>
            public static float AccelerometerAngle = -0.65f;
            public static float AccelerometerHorizontalSensitivity = 3.5f;
            public static float AccelerometerVerticalSensitivity = 2.5f;
            public static int ControlType = 0;//keyboard and accelerometer
            public static float JoystickSensitivity = 0.5f;
            public static float MouseSensitivity = 0.5f;
            /// <summary>
            /// There is no initializer, so this is default(Language) until something assigns it.
            /// </summary>
            public static Language Language;
            public static float MusicVolume = 0.5f;
            public static float SoundVolume = 0.5f;
            public static bool UseHitEffects = true;
            public static bool HideChat = false;
        }

        /// <summary>
        /// Keys that used to store profile.
        /// </summary>
        public static class Keys
        {
            /// <summary>
            /// These are attribute names in the profile's data element. Values saved in stored
            /// profiles are read back under them, and each name must be distinct because they share
            /// one dictionary.
            /// </summary>
            public const string AccelerometerAngle = "aa";
            public const string AccelerometerHorizontalSensitivity = "ahs";
            public const string AccelerometerVerticalSensitivity = "avs";
            public const string CalibrationX = "cx";
            public const string CalibrationY = "cy";
            public const string CalibrationZ = "cz";
            public const string ControlType = "ct";
            public const string Device = "dvc";
            public const string JoystickSensitivity = "joys";
            public const string Language = "lang";
            public const string LastReadNewsId = "news";
            public const string MouseSensitivity = "ms";
            public const string MusicVolume = "mus";
            public const string ProfileLastTimeSynchronized = "synch";
            public const string FacebookName = "fbn";
            public const string FacebookLink = "fbl";
            public const string SoundVolume = "sound";
            public const string SuggestionForRate = "rate";
            public const string SuggestionForRateLastTime = "rateTime";
            public const string UseBlur = "b";
            public const string UseHitEffects = "he";
            public const string VersionType = "ver";
            public const string HideChat = "hc";
        }
    }
}

/// <summary>
/// Every method works on Profile.Pilot's BoughtHelicopters, and each method that changes the list
/// or the selection ends with Profile.SynchronizeWithPlayerPrefs.
/// </summary>
public static class ProfileHelicopterHelper
{
    /// <summary>
    /// Lazy cache, where 0 means not yet computed. If every model reports 0 rockets, the scan
    /// repeats on each call.
    /// </summary>
    private static int maxRocketCount;

    /// <summary>
    /// Gets a value indicating whether this instance is helicopter first in collection.
    /// </summary>
    public static bool IsHelicopterFirstInCollection
    {
        get
        {
            // Reads only the selection flag at index 0, not Profile.Pilot.Helicopter.
            return Profile.Pilot.BoughtHelicopters[0].IsSelected;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is helicopter last in collection.
    /// </summary>
    public static bool IsHelicopterLastInCollection
    {
        get
        {
            // Uses HelicoptersCount as the index bound, so it assumes that count matches
            // BoughtHelicopters.
            return Profile.Pilot.BoughtHelicopters[Profile.Pilot.HelicoptersCount - 1].IsSelected;
        }
    }

    public static int MaxRocketCountOfAllHelicopter
    {
        get
        {
            if (maxRocketCount == 0)
            {
                // Scans every HelicopterModelType value once and keeps the largest MaxRocketCount.
                foreach (HelicopterModelType helicopterModelType in System.Enum.GetValues(typeof(HelicopterModelType)))
                {
                    int thisHelicopterMaxRocketCount = 
                        HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).MaxRocketCount;
                    if (thisHelicopterMaxRocketCount > maxRocketCount)
                    {
                        maxRocketCount = thisHelicopterMaxRocketCount;
                    }
                }
            }

            return maxRocketCount;
        }
    }

    /// <summary>
    /// Buys the helicopter.
    /// </summary>
    /// <param name="helicopterModelType">Helicopter model type.</param>
    /// <returns>Value indicating whether player has bought this helicopter.</returns>
    public static bool BuyHelicopter(HelicopterModelType helicopterModelType, bool useMoney = true)
    {
        // With useMoney false the helicopter is granted without payment. Ownership and rank are
        // still checked, because CanBuyHelicopter then skips only the money test.
        bool canBuyHelicopter = CanBuyHelicopter(helicopterModelType, useMoney);
        if (canBuyHelicopter)
        {
            if (useMoney)
            {
                StoreKitBinding.LogEvent("BuyHelicopter");
                HelicopterModelTypeDataBase helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
                // Gold models are paid from Gold and the others from Money, both with the model's
                // Cost.
                if (helicopterModelTypeData.IsGold)
                {
                    StoreKitBinding.LogEvent("BuyHelicopterForGold");
                    Profile.Pilot.Gold -= helicopterModelTypeData.Cost;
                }
                else
                {
                    StoreKitBinding.LogEvent("BuyHelicopterForSilver");
                    Profile.Pilot.Money -= helicopterModelTypeData.Cost;
                }
            }

            HelicopterData helicopter = 
                new HelicopterData(
                    helicopterModelType, 
                    new List<UpgradeData>(), 
                    true, 
                    1.0f, 
                    0, 
                    0, 
                    0,
                    0, 
                    0, 
                    0,
                    0);

            // All flags are cleared before the new helicopter is added and made current, so only
            // the new one is selected.
            UnselectAllHelicopters();
            Profile.Pilot.BoughtHelicopters.Add(helicopter);
            Profile.Pilot.Helicopter = helicopter;

            // Checked after the add, so the count includes the helicopter just bought.
            if (RewardAirmansMedal.NeedToPresent())
            {
                Assets.Scripts.World.Players.Rewards.RewardHelper.PresentReward(Reward.AirmansMedal);
            }

            Profile.SynchronizeWithPlayerPrefs();
        }

        return canBuyHelicopter;
    }

    /// <summary>
    /// Determines whether player can buy helicopter of given helicopter type.
    /// </summary>
    /// <param name="helicopterModelType">Helicopter model type.</param>
    public static bool CanBuyHelicopter(HelicopterModelType helicopterModelType, bool checkMoney = true)
    {
        // An owned model can never be bought twice.
        bool canBuyHelicopter = (!HasHelicopter(helicopterModelType));

        if (canBuyHelicopter)
        {
            // When money is short the result is false and the rank is not checked. Otherwise the
            // rank decides alone.
            if (checkMoney && !MoneyHelper.IsEnoughMoneyToBuyHelicopter(helicopterModelType))
            {
                canBuyHelicopter = false;
            }
            else
            {
                canBuyHelicopter = RankHelper.CanThatRankHaveHelicopter(Profile.Pilot.Rank, helicopterModelType);
            }
        }

        return canBuyHelicopter;
    }

    public static bool HasHelicopter(HelicopterModelType helicopterModelType)
    {
        // Matches on model type only, so one helicopter per model type is counted.
        return Profile.Pilot.BoughtHelicopters.Any(helicopter => helicopterModelType == helicopter.HelicopterModelType);
    }

    /// <summary>
    /// Selects the helicopter.
    /// </summary>
    /// <param name="helicopterModelType">Helicopter model type.</param>
    public static void SelectHelicopter(HelicopterModelType helicopterModelType)
    {
        // If no bought helicopter matches the type, all are left unselected,
        // Profile.Pilot.Helicopter is unchanged, and the sync still runs.
        UnselectAllHelicopters();
        foreach (HelicopterData item in Profile.Pilot.BoughtHelicopters)
        {
            if (item.HelicopterModelType == helicopterModelType)
            {
                Profile.Pilot.Helicopter = item;
                Profile.Pilot.Helicopter.IsSelected = true;
            }
        }

        Profile.SynchronizeWithPlayerPrefs();
    }

    /// <summary>
    /// Selects the next helicopter.
    /// </summary>
    public static void SelectNextHelicopter()
    {
        // With one helicopter there is nothing to cycle to, so nothing changes and nothing is
        // written.
        if (Profile.Pilot.HelicoptersCount > 1)
        {
            for (int i = 0; i < Profile.Pilot.BoughtHelicopters.Count; i++)
            {
                HelicopterData item = Profile.Pilot.BoughtHelicopters[i];
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                    // The index wraps around. For example, with 3 helicopters the one at index 2
                    // moves to index 0. If none is flagged, the loop ends without changes or a
                    // sync.
                    if (i != Profile.Pilot.BoughtHelicopters.Count - 1)
                    {
                        Profile.Pilot.Helicopter = Profile.Pilot.BoughtHelicopters[i + 1];
                        Profile.Pilot.Helicopter.IsSelected = true;
                    }
                    else
                    {
                        Profile.Pilot.Helicopter = Profile.Pilot.BoughtHelicopters[0];
                        Profile.Pilot.Helicopter.IsSelected = true;
                    }

                    Profile.SynchronizeWithPlayerPrefs();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Selects the prev helicopter.
    /// </summary>
    public static void SelectPrevHelicopter()
    {
        if (Profile.Pilot.HelicoptersCount > 1)
        {
            for (int i = 0; i < Profile.Pilot.BoughtHelicopters.Count; i++)
            {
                HelicopterData item = Profile.Pilot.BoughtHelicopters[i];
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                    // Wraps the other way: index 0 moves to the last index, Count - 1.
                    if (i != 0)
                    {
                        Profile.Pilot.Helicopter = Profile.Pilot.BoughtHelicopters[i - 1];
                        Profile.Pilot.Helicopter.IsSelected = true;
                    }
                    else
                    {
                        Profile.Pilot.Helicopter = Profile.Pilot.BoughtHelicopters[Profile.Pilot.BoughtHelicopters.Count - 1];
                        Profile.Pilot.Helicopter.IsSelected = true;
                    }

                    Profile.SynchronizeWithPlayerPrefs();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Sells the helicopter.
    /// </summary>
    /// <returns>Value indicating whether helicopter has been sold.</returns>
    public static bool SellHelicopter()
    {
        bool helicopterHasBeenSold = false;
        // The last helicopter cannot be sold, so a pilot always keeps at least one.
        if (Profile.Pilot.HelicoptersCount > 1)
        {
            helicopterHasBeenSold = true;
            // Upgrades are sold before the helicopter is removed, and the cost is read while the
            // helicopter is still current.
            UpgradeHelper.SellAllUpgrades();
            int helicopterCost = 
                HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).Cost;
            // Refund is cut down to a whole number, e.g. cost 1000 at a 0.5 share gives 500. A gold
            // model's cost is in gold, so it is refunded in gold, as it was paid.
            if (HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).IsGold)
            {
                Profile.Pilot.Gold += (int)(helicopterCost * MoneyHelper.MoneyBackPercentage);
            }
            else
            {
                Profile.Pilot.Money += (int)(helicopterCost * MoneyHelper.MoneyBackPercentage);
            }
            // Removal happens after the refund, because the refund reads the model of the
            // helicopter being sold.
            RemoveHelicopter();
            Profile.SynchronizeWithPlayerPrefs();
        }

        return helicopterHasBeenSold;
    }

    private static void RemoveHelicopter()
    {
        // Removes the current helicopter, then makes the last one left in the list current and
        // selected.
        Profile.Pilot.BoughtHelicopters.Remove(Profile.Pilot.Helicopter);
        Profile.Pilot.Helicopter = Profile.Pilot.BoughtHelicopters[Profile.Pilot.HelicoptersCount - 1];
        Profile.Pilot.Helicopter.IsSelected = true;
    }

    private static void UnselectAllHelicopters()
    {
        foreach (HelicopterData helicopter in Profile.Pilot.BoughtHelicopters)
        {
            helicopter.IsSelected = false;
        }
    }
}
