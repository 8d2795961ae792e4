/*
 * Keeps each pilot's game progress and the app's settings in Unity PlayerPrefs, behind a static
 * Player facade whose public nested classes CurrentPilot, AllPilots and Settings forward to
 * private helper classes. Each per-pilot value sits under a key made of a prefix from Keys plus
 * the pilot's name, and mission and upgrade keys add further parts joined by "_". The selected
 * pilot is not cached: every CurrentPilot member reads the stored selected index and looks it up
 * in a comma-separated names list, so it acts on whichever pilot that index points to at call
 * time. Owned helicopters are stored as a comma-separated list of enum integers next to a separate
 * current-model int, and buying, selling and upgrading move money through the CurrentPilot.Money
 * setter. Settings keeps a static snapshot so StoreCurrentSettings and RestoreCurrentSettings can
 * undo changes made after the snapshot.
 */
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Assets.Scripts.World.Players.PilotData;
using Irrelevant.Assets.Scripts.Menu;
using System;
using UnityEngine;

/// <summary>
/// Player holds no instance state; every member lives in a static nested class, so the public
/// constructor only yields an empty object.
/// </summary>
public class Player
{
    #region Nested classes

    #region CurrentPilot
    /// <summary>
    /// Every member here resolves the selected pilot when it is called, through Name or the
    /// selected-pilot helpers. When no pilot is selected, Name is string.Empty and the per-pilot
    /// keys are built from their prefixes alone.
    /// </summary>
    public static class CurrentPilot
    {
        #region Properties
        /// <summary>
        /// Position of the current model within the pilot's stored list of owned models, not the
        /// model's enum value.
        /// </summary>
        public static int CurrentHelicopterModelIndex
        {
            // List.IndexOf yields -1 when the stored current model is absent from the owned list,
            // for example when nothing has been stored for this pilot yet.
            get { return HelicopterManager.GetCurrentHelicopterModelIndexForPilot(Name); }
            set
            {
                // Out-of-range values wrap so the menu can cycle: with 3 owned models, setting -1
                // stores index 2 and setting 3 stores index 0. Only one step past either end is
                // handled; 5 with 3 models stays 5.
                if (value < 0)
                    value = HelicopterModelsCount - 1;
                if (value > HelicopterModelsCount - 1)
                    value = 0;

                // HelicopterManager turns the index back into a model type and stores that type,
                // so the index itself is never persisted.
                HelicopterManager.SetCurrentHelicopterModelIndexForPilot(value, Name);
            }
        }
        /// <summary>
        /// The stored value is capped at the minimum experience of RankHelper.MaxRank, so
        /// experience past the top rank is discarded; there is no lower bound here.
        /// </summary>
        public static int Experience
        {
            get { return ExperienceHelper.GetExperienceForSelectedPilot(); }
            set
            {
                // For example, if the top rank starts at 5000, setting 5200 stores 5000 and
                // setting 4800 stores 4800.
                if (value > RankHelper.GetMinExperienceForRank(RankHelper.MaxRank))
                    value = RankHelper.GetMinExperienceForRank(RankHelper.MaxRank);
                ExperienceHelper.SetExperienceForSelectedPilot(value);
            }
        }
        /// <summary>
        /// The getter casts whatever int is stored, giving (HelicopterModelType)(-1) when nothing
        /// has been stored for the pilot.
        /// </summary>
        public static HelicopterModelType HelicopterModelType
        {
            get { return HelicopterManager.GetCurrentHelicopterModelForPilot(Name); }
            set
            {
                // The value is written only when the pilot owns that model; setting a model that
                // is not owned leaves the current model unchanged without any error.
                foreach (HelicopterModelType helicopterModelsType in HelicopterModelsType)
                {
                    if (helicopterModelsType == value)
                        HelicopterManager.SetCurrentHelicopterModelForPilot(Name, value);
                }
            }
        }
        /// <summary>
        /// Each access re-reads and re-parses the stored string, so a loop calling this and
        /// HelicopterModelsType repeatedly does repeated PlayerPrefs reads.
        /// </summary>
        public static int HelicopterModelsCount { get { return HelicopterManager.GetHelicopterModelsForPilot(Name).Length; } }
        public static HelicopterModelType[] HelicopterModelsType { get { return HelicopterManager.GetHelicopterModelsForPilot(Name); } }
        /// <summary>
        /// Reading this can write: if no index is stored but pilots exist, the stored index is set
        /// to 0 as a side effect.
        /// </summary>
        public static int Index { get { return Pilots.GetIndexOfSelectedPilot(); } }
        /// <summary>
        /// Money uses the per-pilot stored value, defaulting to 100000 when the pilot has none
        /// stored.
        /// </summary>
        public static int Money
        {
            get { return MoneyPrivate.GetMoneyForSelectedPilot(); }
            set
            {
                // Negative results clamp to 0 rather than failing, so "Money -= cost" with cost
                // above the balance would leave 0; the buy paths compare the balance with the cost
                // before subtracting.
                if (value < 0)
                    value = 0;
                MoneyPrivate.SetMoneyForSelectedPilot(value);
            }
        }
        /// <summary>
        /// Resolved on every read from the stored index and the names list, so it is string.Empty
        /// when the stored index is -1.
        /// </summary>
        public static string Name { get { return Pilots.GetSelectedPilotName; } }
        /// <summary>
        /// Recomputed from stored experience on each access; nothing about rank is persisted.
        /// </summary>
        public static Rank Rank { get { return RankHelper.GetRankByExperience(Experience); } }
        /// <summary>
        /// Defaults to Team.Team1 for a pilot with no stored team.
        /// </summary>
        public static Team Team { get { return TeamManager.GetTeamForPilot(Name); } set { TeamManager.SetTeamForPilot(value, Name); } }
        #endregion

        #region Public methods
        /// <summary>
        /// Read, add, write on the stored count; a negative argument lowers the count.
        /// </summary>
        public static void AddFrag(int frag)
        {
            Frag.AddFragForSelectedPilot(frag);
        }
        /// <summary>
        /// Three checks happen before purchase: money, not already owned, and rank.
        /// HelicopterManager then checks money again, deducts the cost, appends the model and makes
        /// it current. The bool results are discarded, so callers cannot tell whether anything was
        /// bought.
        /// </summary>
        public static void BuyHelicopterModel(HelicopterModelType helicopterModelType)
        {
            if (CanYouBuyHelicopterModel(helicopterModelType))
                HelicopterManager.BuyNewHelicopterModelForCurrentPilot(helicopterModelType);
        }
        /// <summary>
        /// UpgradeManager checks only that the balance covers the cost of this level for the
        /// current model, then stores the level; the success flag is discarded.
        /// </summary>
        public static void BuyHelicopterUpgradeLevelOfType(HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
        {
            UpgradeManager.BuyHelicopterUpgradeForCurrentPilot(helicopterUpgradeLevel, helicopterUpgradeType);
        }
        /// <summary>
        /// Unlock rules are applied by MissionHelper.CanPlayMission against the mission order in
        /// GuiMenuChooseMission.AllMissions.
        /// </summary>
        public static bool CanPlayMission(string missionName, ComplexityDegree complexityDegree)
        {
            return MissionHelper.CanPlayMission(Name, missionName, complexityDegree);
        }
        /// <summary>
        /// Conditions are applied in order and later ones run only while the result is still true.
        /// With checkMoney false the balance is ignored, letting callers ask whether a model is
        /// allowed by ownership and rank alone.
        /// </summary>
        public static bool CanYouBuyHelicopterModel(HelicopterModelType helicopterModelType, bool checkMoney = true)
        {
            bool canYouBuyHelicopterModel = true;
            if (checkMoney && Money < HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).Cost)
                canYouBuyHelicopterModel = false;
            // Any owned copy of the requested type makes the answer false, so owned models can
            // never be bought again through this path.
            foreach (HelicopterModelType helicopterModelsType in HelicopterModelsType)
            {
                if (helicopterModelsType == helicopterModelType)
                    canYouBuyHelicopterModel = false;
            }

            // The rank check runs only when money and ownership passed, so RankHelper is not
            // consulted for models already ruled out.
            if (canYouBuyHelicopterModel)
                canYouBuyHelicopterModel = RankHelper.CanThatRankHaveHelicopter(Rank, helicopterModelType);

            return canYouBuyHelicopterModel;
        }
        /// <summary>
        /// Deletes whatever pilot the stored index points to, along with that pilot's money,
        /// experience, frags, helicopters, upgrades and mission keys.
        /// </summary>
        public static void Delete()
        {
            Pilots.DeleteSelectedPilot();
        }
        public static int GetFragsNumber()
        {
            return Frag.GetFragForSelectedPilot();
        }
        /// <summary>
        /// Linear search over the freshly parsed owned list; an empty list gives false.
        /// </summary>
        public static bool HasHelicopterModel(HelicopterModelType helicopterModelType)
        {
            bool hasHelicopter = false;
            foreach (HelicopterModelType helicopterModelsType in HelicopterModelsType)
            {
                if (helicopterModelType == helicopterModelsType)
                    hasHelicopter = true;
            }
            return hasHelicopter;
        }
        /// <summary>
        /// Level for the current model only; each owned model keeps separate upgrade levels.
        /// </summary>
        public static HelicopterUpgradeLevel HelicopterUpgradeLevelOfType(HelicopterUpgradeType helicopterUpgradeType)
        {
            return UpgradeManager.GetHelicopterUpgradeLevelForPilotAndHelicopterAndType(Name, HelicopterModelType, helicopterUpgradeType);
        }
        public static bool IsMissionCompleted(string missionName, ComplexityDegree complexityDegree)
        {
            return MissionHelper.IsMissionCompletedForPilot(Name, missionName, complexityDegree);
        }
        /// <summary>
        /// Short-circuits: Normal and Hard are read only when the earlier degrees are not
        /// completed.
        /// </summary>
        public static bool IsMissionCompletedAtAnyComplexityDegree(string missionName)
        {
            return MissionHelper.IsMissionCompletedForPilot(Name, missionName, ComplexityDegree.Easy) ||
                MissionHelper.IsMissionCompletedForPilot(Name, missionName, ComplexityDegree.Normal) ||
                MissionHelper.IsMissionCompletedForPilot(Name, missionName, ComplexityDegree.Hard);
        }
        /// <summary>
        /// Selling is refused when the pilot owns a single model. Otherwise all upgrades of the
        /// current model are sold first, part of the model's cost is refunded, and the first
        /// remaining model becomes current.
        /// </summary>
        public static void SellCurrentHelicopterModel()
        {
            HelicopterManager.SellHelicopterModelForCurrentPilot(HelicopterModelType);
        }
        /// <summary>
        /// Unlike the HelicopterModelType setter, this stores the type without checking ownership.
        /// </summary>
        public static void SetCurrentHelicopterModel(HelicopterModelType helicopterModelType)
        {
            HelicopterManager.SetCurrentHelicopterModelForPilot(helicopterModelType, Name);
        }

        /// <summary>
        /// Overwrites the count outright, unlike AddFrag which adds to it.
        /// </summary>
        public static void SetFragsNumber(int frag)
        {
            Frag.SetFragForSelectedPilot(frag);
        }
        /// <summary>
        /// Marks completion for the selected pilot; this is what CanPlayMission later reads to
        /// unlock the next degree or mission.
        /// </summary>
        public static void SetMissionCompleted(string missionName, ComplexityDegree complexityDegree)
        {
            MissionHelper.SetMissionCompletedForPilot(Name, missionName, complexityDegree);
        }
        #endregion
    }
    #endregion

    #region AllPilots
    /// <summary>
    /// Works on pilots named explicitly, whether or not they are selected, and on a few flags
    /// shared by all pilots. Several setters here skip the limits the matching CurrentPilot setters
    /// apply.
    /// </summary>
    public static class AllPilots
    {
        #region Properties
        /// <summary>
        /// Counts the names parsed from the stored names list.
        /// </summary>
        public static int Count { get { return Pilots.Count; } }
        public static bool IsSuggestionForRateShowed
        {
            // Stored as an int; any nonzero value reads as true and the setter writes 1 or 0.
            get { return PlayerPrefsHelper.GetInt("SuggestionForRate", 0) != 0; }
            set { PlayerPrefsHelper.SetInt("SuggestionForRate", value ? 1 : 0); }
        }
        public static int LastReadNewsId
        {
            // 0 when never set.
            get { return PlayerPrefsHelper.GetInt("LastReadNewsId", 0); }
            set { PlayerPrefsHelper.SetInt("LastReadNewsId", value); }
        }
        public static string ProfileLastTimeSynchronized
        {
            // Kept as an opaque string; this class neither parses nor checks it.
            get { return PlayerPrefsHelper.GetString("ProfileLastTimeSynchronized", string.Empty); }
            set { PlayerPrefsHelper.SetString("ProfileLastTimeSynchronized", value); }
        }
        #endregion

        #region Public methods
        public static void AddHelicopterForPilot(string pilotName, HelicopterModelType helicopterModelType)
        {
            // useMoney is false, so nothing is charged. The model is appended to the named pilot's
            // list if absent and always becomes that pilot's current model.
            HelicopterManager.SetNewHelicopterModelForPilot(pilotName, helicopterModelType, false);
        }
        /// <summary>
        /// Adds new pilot to player prefs.
        /// </summary>
        /// <param name="pilotName">Name of new pilot</param>
        /// <returns>Indicator of successful adding of new pilot</returns>
        public static bool AddNewPilot(string pilotName)
        {
            // Returns false when the name is null, already used, contains a separator or is blank;
            // the failing check also shows a notification.
            return Pilots.AddNewPilot(pilotName);
        }
        public static void AddUpgrade(string pilotName, HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
        {
            // Writes the level directly with no money check and no ownership check.
            UpgradeManager.SetHelicopterUpgradeLevelForPilotAndHelicopterAndType(pilotName, helicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel);
        }
        /// <summary>
        /// This method deletes one pilot from all pilots.
        /// </summary>
        /// <param name="index">Index of pilot</param>
        public static void DeletePilotByIndex(int index)
        {
            // Indexes outside the names list are ignored.
            Pilots.DeletePilotByIndex(index);
        }
        public static int GetExperienceForPilot(string pilotName)
        {
            // Stored experience with no cap; 0 when nothing is stored.
            return ExperienceHelper.GetExperienceForPilot(pilotName);
        }
        public static int GetFragsNumberForPilot(string pilotName)
        {
            // 0 when nothing is stored for the pilot.
            return Frag.GetFragForPilot(pilotName);
        }
        public static HelicopterModelType[] GetHelicoptersForPilot(string pilotName)
        {
            // May rewrite the stored list when some entries fail to parse.
            return HelicopterManager.GetHelicopterModelsForPilot(pilotName);
        }
        public static int GetIndexOfPilot(string pilotName)
        {
            // -1 when the name is not found.
            return Pilots.GetIndexOfPilot(pilotName);
        }
        public static int GetMoneyForPilot(string pilotName)
        {
            // 100000 when nothing is stored for the pilot.
            return MoneyPrivate.GetMoneyForPilot(pilotName);
        }
        public static string[] GetPilotsNames()
        {
            // Order matches the stored list, which is the order the selected index refers to.
            return Pilots.GetPilotsNames();
        }
        public static Rank GetRankByExperience(int experience)
        {
            // Pure lookup on RankHelper; nothing is read from storage.
            return RankHelper.GetRankByExperience(experience);
        }
        public static Rank GetRankForPilot(string pilotName)
        {
            // Rank is derived from stored experience each time, not stored.
            return RankHelper.GetRankByExperience(ExperienceHelper.GetExperienceForPilot(pilotName));
        }
        public static HelicopterUpgradeLevel GetUpgradeLevel(string pilotName, HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType)
        {
            // 0 cast to the level enum when nothing is stored.
            return UpgradeManager.GetHelicopterUpgradeLevelForPilotAndHelicopterAndType(pilotName, helicopterModelType, helicopterUpgradeType);
        }
        public static bool IsMissionCompletedForPilot(string pilotName, string missionName, ComplexityDegree complexityDegree)
        {
            // Only an exact stored "1" counts as completed.
            return MissionHelper.IsMissionCompletedForPilot(pilotName, missionName, complexityDegree);
        }
        public static void RemoveHelicopterInfoForPilot(string pilotName)
        {
            // Upgrades are removed before helicopters because upgrade removal enumerates the
            // pilot's owned-model list; removing the list first would leave the upgrade keys
            // behind.
            UpgradeManager.RemoveUpgradeInfoForPilot(pilotName);
            HelicopterManager.RemoveHelicopterInfoForPilot(pilotName);
        }
        public static void RemoveMissionInfoForPilot(string pilotName)
        {
            // Clears keys for every listed mission and the tutorial mission at every complexity
            // degree.
            MissionHelper.RemoveMissionInfoForPilot(pilotName);
        }
        /// <summary>
        /// This method remove all pilots from all pilots.
        /// </summary>
        public static void RemovePilotsInfo()
        {
            // Leaves no pilots and stores the selected index as -1.
            Pilots.RemoveAllPilots();
        }
        public static void RemoveUpgradeInfoForPilotForHelicopter(string pilotName, HelicopterModelType helicopterModelType)
        {
            // Clears only the upgrade keys of the one model; ownership of the model is not
            // touched.
            UpgradeManager.RemoveUpgradeInfoForPilotForHelicopter(pilotName, helicopterModelType);
        }
        public static void SetExperienceForPilot(string pilotName, int value)
        {
            // Stored as given, without the rank cap the CurrentPilot.Experience setter applies.
            ExperienceHelper.SetExperienceForPilot(value, pilotName);
        }
        public static void SetFragsNumberForPilot(string pilotName, int value)
        {
            // Overwrites the count outright.
            Frag.SetFragForPilot(pilotName, value);
        }

        public static void SetIndexOfCurrentPilot(int index)
        {
            // An out-of-range index stores -1, meaning no pilot is selected.
            Pilots.SetIndexOfSelectedPilot(index);
        }
        public static void SetMissionCompleted(string pilotName, string missionName, ComplexityDegree complexityDegree)
        {
            // Same as CurrentPilot.SetMissionCompleted but for a pilot named explicitly.
            MissionHelper.SetMissionCompletedForPilot(pilotName, missionName, complexityDegree);
        }
        public static void SetMoneyForPilot(string pilotName, int value)
        {
            // Stored as given, without the clamp at 0 that CurrentPilot.Money applies.
            MoneyPrivate.SetMoneyForPilot(value, pilotName);
        }
        #endregion
    }
    #endregion

    #region Settings
    /// <summary>
    /// Device-wide settings, not per pilot. Most setters ignore out-of-range values instead of
    /// clamping them, so an invalid assignment leaves the previous stored value in place.
    /// </summary>
    public static class Settings
    {
        #region Properties
        public static float AccelerometerAngle
        {
            // Falls back to Defaults.AccelerometerAngle, -0.65, when nothing is stored.
            get { return PlayerPrefsHelper.GetFloat(Keys.AccelerometerAngle, Defaults.AccelerometerAngle); }
            set
            {
                // Only values in [-1, 1] are stored; assigning 1.5 leaves the old angle.
                if (value >= -1 && value <= 1)
                    PlayerPrefsHelper.SetFloat(Keys.AccelerometerAngle, value);
            }
        }
        public static float AccelerometerHorizontalSensitivity
        {
            get { return PlayerPrefsHelper.GetFloat(Keys.AccelerometerHorizontalSensitivity, Defaults.AccelerometerHorizontalSensitivity); }
            set
            {
                // Range [1, 8]; assigning 0.5 or 9 is ignored.
                if (value >= 1 && value <= 8)
                    PlayerPrefsHelper.SetFloat(Keys.AccelerometerHorizontalSensitivity, value);
            }
        }
        public static float AccelerometerVerticalSensitivity
        {
            get { return PlayerPrefsHelper.GetFloat(Keys.AccelerometerVerticalSensitivity, Defaults.AccelerometerVerticalSensitivity); }
            set
            {
                // Same [1, 8] range as the horizontal sensitivity.
                if (value >= 1 && value <= 8)
                    PlayerPrefsHelper.SetFloat(Keys.AccelerometerVerticalSensitivity, value);
            }
        }
        /// <summary>
        /// Not part of Store, Restore or SetDafaults, so those methods never change calibration.
        /// </summary>
        public static Vector3 Calibration
        {
            get
            {
                float x = 0f;
                float y = 0f;
                float z = 0f;
                // When a component was never stored, the default is the live Input.acceleration
                // reading, so an uncalibrated device reads back its current tilt at the moment of
                // the call; each axis falls back on its own.
                x = PlayerPrefsHelper.GetFloat(Keys.CalibrationX, Input.acceleration.x);
                y = PlayerPrefsHelper.GetFloat(Keys.CalibrationY, Input.acceleration.y);
                z = PlayerPrefsHelper.GetFloat(Keys.CalibrationZ, Input.acceleration.z);

                return new Vector3(x, y, z);
            }
            set
            {
                // Each axis goes to its own key; there is no range check on calibration.
                PlayerPrefsHelper.SetFloat(Keys.CalibrationX, value.x);
                PlayerPrefsHelper.SetFloat(Keys.CalibrationY, value.y);
                PlayerPrefsHelper.SetFloat(Keys.CalibrationZ, value.z);
            }
        }
        public static int ControlType
        {
            get { return PlayerPrefsHelper.GetInt(Keys.ControlType, Defaults.ControlType); }
            set
            {
                // Only 0 and 1 are accepted; any other value is ignored.
                if (value == 0 || value == 1)
                    PlayerPrefsHelper.SetInt(Keys.ControlType, value);
            }
        }
        public static Language Language
        {
            // Stored as the enum's int value and cast back on read.
            get { return (Language)PlayerPrefsHelper.GetInt(Keys.Language, (int)Defaults.Language); }
            set { PlayerPrefsHelper.SetInt(Keys.Language, (int)value); }
        }
        public static float MusicVolume
        {
            get { return PlayerPrefsHelper.GetFloat(Keys.MusicVolume, Defaults.SoundVolume); }
            set
            {
                // Values outside [0, 1] are ignored.
                if (value >= 0 && value <= 1)
                {
                    PlayerPrefsHelper.SetFloat(Keys.MusicVolume, value);
                    // The new volume is applied at once to an AudioSource on the main camera, if
                    // it has one; Camera.main is dereferenced, so this setter needs a main camera
                    // in the scene.
                    if (Camera.main.GetComponent<AudioSource>() != null)
                        Camera.main.GetComponent<AudioSource>().volume = value;
                }
            }
        }
        public static float SoundVolume
        {
            get { return PlayerPrefsHelper.GetFloat(Keys.SoundVolume, Defaults.SoundVolume); }
            set
            {
                // Values outside [0, 1] are ignored.
                if (value >= 0 && value <= 1)
                {
                    PlayerPrefsHelper.SetFloat(Keys.SoundVolume, value);
                    // Applies immediately through the global AudioListener.volume, which scales
                    // all audio output.
                    AudioListener.volume = value;
                    // Playback through AudioManager is disabled only at exactly 0: 0 gives false,
                    // 0.01 gives true.
                    AudioManager.CanPlay = value == 0 ? false : true;
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// StoreCurrentSettings must run first; before that the snapshot fields hold zero values.
        /// Restoring then would set SoundVolume to 0, which passes the range check and mutes audio,
        /// while the sensitivities of 0 fail their [1, 8] check and are left unchanged.
        /// </summary>
        public static void RestoreCurrentSettings()
        {
            // Values go back through the setters, so range checks and the immediate audio side
            // effects apply just as for a user change.
            Language = tempLanguage;
            SoundVolume = tempSoundVolume;
            MusicVolume = tempMusicVolume;
            ControlType = tempControlType;
            AccelerometerAngle = tempAccelerometerAngle;
            AccelerometerHorizontalSensitivity = tempAccelerometerHorizontalSensitivity;
            AccelerometerVerticalSensitivity = tempAccelerometerVerticalSensitivity;
        }
        /// <summary>
        /// Writes every default through the setters, so the audio side effects happen and the
        /// MusicVolume setter again needs a main camera.
        /// </summary>
        public static void SetDafaults()
        {
            Language = Defaults.Language;
            SoundVolume = Defaults.SoundVolume;
            MusicVolume = Defaults.MusicVolume;
            ControlType = Defaults.ControlType;
            AccelerometerAngle = Defaults.AccelerometerAngle;
            AccelerometerHorizontalSensitivity = Defaults.AccelerometerHorizontalSensitivity;
            AccelerometerVerticalSensitivity = Defaults.AccelerometerVerticalSensitivity;
        }
        /// <summary>
        /// Snapshot kept only in static fields, so it lasts until the app exits and is not saved to
        /// PlayerPrefs.
        /// </summary>
        public static void StoreCurrentSettings()
        {
            tempLanguage = Language;
            tempSoundVolume = SoundVolume;
            tempMusicVolume = MusicVolume;
            tempControlType = ControlType;
            tempAccelerometerAngle = AccelerometerAngle;
            tempAccelerometerHorizontalSensitivity = AccelerometerHorizontalSensitivity;
            tempAccelerometerVerticalSensitivity = AccelerometerVerticalSensitivity;
        }
        #endregion

        #region Nested classes
        /// <summary>
        /// Public static fields rather than constants, so their values can be changed at run time.
        /// ControlType and Language are left unassigned and take the zero value of their types.
        /// </summary>
        public static class Defaults
        {
            public static float AccelerometerAngle = -0.65f;
            public static float AccelerometerHorizontalSensitivity = 3.5f;
            public static float AccelerometerVerticalSensitivity = 2.5f;
            public static int ControlType;
            public static Language Language;
            public static float MusicVolume = 0.5f;
            public static float SoundVolume = 0.5f;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Snapshot written by StoreCurrentSettings and read by RestoreCurrentSettings.
        /// </summary>
        private static float tempAccelerometerAngle;
        private static float tempAccelerometerHorizontalSensitivity;
        private static float tempAccelerometerVerticalSensitivity;
        private static int tempControlType;
        private static Language tempLanguage;
        private static float tempMusicVolume;
        private static float tempSoundVolume;
        #endregion
    }
    #endregion

    #region ExperienceHelper
    /// <summary>
    /// Per-pilot experience kept under Keys.Experience followed by the pilot's name.
    /// </summary>
    private static class ExperienceHelper
    {
        #region Public methods
        public static int GetExperienceForPilot(string pilotName)
        {
            return PlayerPrefsHelper.GetInt(GetKeyForPilotExperience(pilotName), DefaultExperience);
        }
        public static int GetExperienceForSelectedPilot()
        {
            // Selected name is resolved at call time; with no selection the key is the bare
            // prefix.
            return GetExperienceForPilot(Pilots.GetSelectedPilotName);
        }
        public static void RemoveExperienceInfoForPilot(string pilotName)
        {
            // Deletes through PlayerPrefs directly; DeletePilotByIndex calls
            // PlayerPrefsHelper.ClearCache after the per-pilot keys are removed.
            PlayerPrefs.DeleteKey(GetKeyForPilotExperience(pilotName));
        }
        public static void SetExperienceForPilot(int experience, string pilotName)
        {
            PlayerPrefsHelper.SetInt(GetKeyForPilotExperience(pilotName), experience);
        }
        public static void SetExperienceForSelectedPilot(int experience)
        {
            SetExperienceForPilot(experience, Pilots.GetSelectedPilotName);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// For a pilot named Pilot1 the key is "ExperienceForPilot_Pilot1".
        /// </summary>
        private static string GetKeyForPilotExperience(string pilotName)
        {
            return Keys.Experience + pilotName;
        }
        #endregion

        #region Fields
        private const int DefaultExperience = 0;
        #endregion
    }
    #endregion

    #region Frag
    /// <summary>
    /// Per-pilot frag counts under Keys.FragForPilot plus the pilot's name.
    /// </summary>
    private static class Frag
    {
        #region Public methods
        public static void AddFragForSelectedPilot(int frag)
        {
            // Read, add and write happen in separate calls, so the stored count changes by exactly
            // frag from its value at the read.
            int currentFrags = GetFragForSelectedPilot();
            int newFrag = currentFrags + frag;
            SetFragForSelectedPilot(newFrag);
        }
        public static int GetFragForPilot(string pilotName)
        {
            return PlayerPrefsHelper.GetInt(GetKeyForPilotFrag(pilotName), defaultFrag);
        }
        public static int GetFragForSelectedPilot()
        {
            return GetFragForPilot(Pilots.GetSelectedPilotName);
        }
        public static void RemoveFragInfoForPilot(string pilotName)
        {
            // Builds the same key as GetKeyForPilotFrag, just inline.
            PlayerPrefs.DeleteKey(Keys.FragForPilot + pilotName);
        }
        public static void SetFragForPilot(string pilotName, int frag)
        {
            PlayerPrefsHelper.SetInt(GetKeyForPilotFrag(pilotName), frag);
        }
        public static void SetFragForSelectedPilot(int frag)
        {
            SetFragForPilot(Pilots.GetSelectedPilotName, frag);
        }
        #endregion

        #region Private methods
        private static string GetKeyForPilotFrag(string pilotName)
        {
            return Keys.FragForPilot + pilotName;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Never assigned, so it keeps the int default of 0.
        /// </summary>
        private static int defaultFrag;
        #endregion
    }
    #endregion

    #region HelicopterManager
    /// <summary>
    /// Each pilot has two keys: the owned models as comma-separated enum ints, and the current
    /// model as one int. Storing a current model does not check that it appears in the owned list.
    /// </summary>
    private static class HelicopterManager
    {
        #region Public methods
        public static bool BuyNewHelicopterModelForCurrentPilot(HelicopterModelType helicopterModelType)
        {
            // The money check and charge in SetNewHelicopterModelForPilot use the selected pilot,
            // which here is also the receiving pilot.
            return SetNewHelicopterModelForPilot(CurrentPilot.Name, helicopterModelType);
        }
        public static HelicopterModelType GetCurrentHelicopterModelForPilot(string pilotName)
        {
            // -1 is the fallback, so a pilot with no stored current model reads as
            // (HelicopterModelType)(-1).
            int currentHelicopterModelForPilot = PlayerPrefsHelper.GetInt(GetKeyForCurrentHelicopterForPilot(pilotName), -1);
            return (HelicopterModelType)currentHelicopterModelForPilot;
        }
        public static int GetCurrentHelicopterModelIndexForPilot(string pilotName)
        {
            // The lookup compares strings: with current model 3 and a stored list "1,3,5", the
            // index is 1; a current model absent from the list gives -1.
            string helicopterModelToString = ((int)GetCurrentHelicopterModelForPilot(pilotName)).ToString();
            string helicopterModelsInStrings = PlayerPrefsHelper.GetString(GetKeyForHelicoptersForPilot(pilotName));
            System.Collections.Generic.List<string> helicopterModelsList = new System.Collections.Generic.List<string>(helicopterModelsInStrings.Split(Keys.HelicoptersSeparator.ToCharArray(), (StringSplitOptions.RemoveEmptyEntries)));
            int indexOfCurrentHelicopter = helicopterModelsList.IndexOf(helicopterModelToString);
            return indexOfCurrentHelicopter;
        }
        /// <summary>
        /// Parses the owned list; entries that are not valid ints are skipped, and an empty or
        /// missing string gives an empty array.
        /// </summary>
        public static HelicopterModelType[] GetHelicopterModelsForPilot(string pilotName)
        {
            string helicopterModelsInStrings = PlayerPrefsHelper.GetString(GetKeyForHelicoptersForPilot(pilotName), string.Empty);
            string[] helicoptersInString = helicopterModelsInStrings.Split(Keys.HelicoptersSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            HelicopterModelType[] helicopterModels = new HelicopterModelType[helicoptersInString.Length];
            int helicopterModelsCount = 0;
            foreach (string helicopterModelInStringFormat in helicoptersInString)
            {
                int helicopterModelType;
                if (int.TryParse(helicopterModelInStringFormat, out helicopterModelType))
                {
                    helicopterModels[helicopterModelsCount] = (HelicopterModelType)helicopterModelType;
                    helicopterModelsCount++;
                }
            }

            // When any entry failed to parse, the stored list is rewritten from the resulting
            // array, so a read can modify storage.
            if (helicopterModelsCount < helicopterModels.Length)
                SetHelicopterModelsForPilot(helicopterModels, pilotName);

            return helicopterModels;
        }
        public static void RemoveHelicopterInfoForPilot(string pilotName)
        {
            // Upgrade keys are not touched here; callers remove them first while the owned list
            // still exists.
            PlayerPrefs.DeleteKey(GetKeyForHelicoptersForPilot(pilotName));
            PlayerPrefs.DeleteKey(GetKeyForCurrentHelicopterForPilot(pilotName));
        }
        public static bool SellHelicopterModelForCurrentPilot(HelicopterModelType helicopterModelType)
        {
            bool wasSelledSuccessfully = false;
            // A pilot must keep at least one model, so selling the only one returns false and
            // changes nothing.
            if (GetHelicopterModelsForPilot(CurrentPilot.Name).Length > 1)
            {
                wasSelledSuccessfully = true;

                // Upgrades are sold before the model is removed because the upgrade sale reads the
                // current model's levels; after removal a different model becomes current.
                SellAllUpgrades();

                int helicopterModelCost = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).Cost;
                // Refund truncates toward zero: a cost of 999 with a 0.5 percentage adds 499.
                CurrentPilot.Money += (int)(helicopterModelCost * MoneyHelper.MoneyBackPercentage);
                RemoveHelicopterModelForPilot(helicopterModelType, CurrentPilot.Name);
            }
            return wasSelledSuccessfully;
        }
        /// <summary>
        /// Same effect as the overload below; only the parameter order differs.
        /// </summary>
        public static void SetCurrentHelicopterModelForPilot(string pilotName, HelicopterModelType helicopterModelType)
        {
            PlayerPrefsHelper.SetInt(GetKeyForCurrentHelicopterForPilot(pilotName), (int)helicopterModelType);
        }
        public static void SetCurrentHelicopterModelForPilot(HelicopterModelType helicopterModelType, string pilotName)
        {
            PlayerPrefsHelper.SetInt(GetKeyForCurrentHelicopterForPilot(pilotName), (int)helicopterModelType);
        }
        /// <summary>
        /// Translates a list position into a model type and stores the type.
        /// </summary>
        public static void SetCurrentHelicopterModelIndexForPilot(int index, string pilotName)
        {
            HelicopterModelType helicopterModelType = GetCurrentHelicopterModelByIndexForPilot(index, pilotName);
            SetCurrentHelicopterModelForPilot(pilotName, helicopterModelType);
        }
        /// <summary>
        /// The money check and deduction always use the selected pilot's balance, even when
        /// pilotName names another pilot. With useMoney false the check is skipped and the result
        /// is always true.
        /// </summary>
        public static bool SetNewHelicopterModelForPilot(string pilotName, HelicopterModelType helicopterModelType, bool useMoney = true)
        {
            bool wasSetSuccessfully = false;
            int helicopterModelCost = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).Cost;
            // Example: balance 800 and cost 1000 returns false with nothing stored; balance 1200
            // leaves 200 and adds the model.
            if (CurrentPilot.Money >= helicopterModelCost || !useMoney)
            {
                wasSetSuccessfully = true;
                if (useMoney)
                    CurrentPilot.Money -= helicopterModelCost;
                // CurrentPilot.BuyHelicopterModel checks ownership before reaching here; an owned
                // model is not appended again but still becomes current.
                AddHelicopterModelForPilot(helicopterModelType, pilotName);
            }

            return wasSetSuccessfully;
        }
        #endregion

        #region Private methods
        private static void AddHelicopterModelForPilot(HelicopterModelType helicopterModelType, string pilotName)
        {
            // Read through GetHelicopterModelsForPilot, which may rewrite the stored list when
            // entries fail to parse.
            bool containsInList = ContainsHelicopterModelForPilot(helicopterModelType, pilotName);
            if (!containsInList)
            {
                // This read passes an empty string as the default, so a pilot who has no stored
                // list starts from an empty list.
                string helicopterModelsInStrings = PlayerPrefsHelper.GetString(GetKeyForHelicoptersForPilot(pilotName), string.Empty);
                System.Collections.Generic.List<string> helicopterModelsList = new System.Collections.Generic.List<string>(helicopterModelsInStrings.Split(Keys.HelicoptersSeparator.ToCharArray(), (StringSplitOptions.RemoveEmptyEntries)));
                // New models go at the end, so list positions of existing models do not shift.
                helicopterModelsList.Add(((int)helicopterModelType).ToString());
                SetHelicopterModelsForPilot(helicopterModelsList.ToArray(), pilotName);
            }

            // Runs even when the model was already owned, so adding always switches the pilot to
            // that model.
            SetCurrentHelicopterModelForPilot(helicopterModelType, pilotName);
        }
        private static bool ContainsHelicopterModelForPilot(HelicopterModelType helicopterModelType, string pilotName)
        {
            bool contains = false;
            // Stops at the first match.
            foreach (HelicopterModelType helicoptersType in GetHelicopterModelsForPilot(pilotName))
            {
                if (helicopterModelType == helicoptersType)
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }
        private static HelicopterModelType GetCurrentHelicopterModelByIndexForPilot(int index, string pilotName)
        {
            // The List indexer throws ArgumentOutOfRangeException when index is outside the parsed
            // list, so callers must pass a valid position.
            string helicopterModelsInStrings = PlayerPrefsHelper.GetString(GetKeyForHelicoptersForPilot(pilotName));
            System.Collections.Generic.List<string> helicopterModelsList = new System.Collections.Generic.List<string>(helicopterModelsInStrings.Split(Keys.HelicoptersSeparator.ToCharArray(), (StringSplitOptions.RemoveEmptyEntries)));
            int helicopterModelType = -1;
            // An entry that fails to parse yields 0, since TryParse sets its out value to 0 on
            // failure.
            int.TryParse(helicopterModelsList[index], out helicopterModelType);
            return (HelicopterModelType)helicopterModelType;
        }
        private static string GetKeyForCurrentHelicopterForPilot(string pilotName)
        {
            return Keys.CurrentHelicopterForPilot + pilotName;
        }
        private static string GetKeyForHelicoptersForPilot(string pilotName)
        {
            return Keys.HelicoptersForPilot + pilotName;
        }
        /// <summary>
        /// Removes the matching entry and then makes the first remaining model current. Example:
        /// list "2,4,7" without 4 becomes "2,7" and model 2 becomes current.
        /// </summary>
        private static void RemoveHelicopterModelForPilot(HelicopterModelType helicopterModelType, string pilotName)
        {
            bool removed = false;
            string helicopterToRemove = ((int)helicopterModelType).ToString();
            string helicopterModelsInStrings = PlayerPrefsHelper.GetString(GetKeyForHelicoptersForPilot(pilotName));
            System.Collections.Generic.List<string> helicopterModelsList = new System.Collections.Generic.List<string>(helicopterModelsInStrings.Split(Keys.HelicoptersSeparator.ToCharArray(), (StringSplitOptions.RemoveEmptyEntries)));
            for (int i = 0; i < helicopterModelsList.Count; i++)
            {
                string helicopterInList = helicopterModelsList[i];
                // The Count > 1 test keeps at least one model in the list, so the caller's
                // one-model rule is also enforced here.
                if (helicopterToRemove == helicopterInList && helicopterModelsList.Count > 1)
                {
                    helicopterModelsList.RemoveAt(i);
                    removed = true;
                }
            }

            if (removed)
            {
                SetHelicopterModelsForPilot(helicopterModelsList.ToArray(), pilotName);

                // At least one entry remains after a removal, so index 0 exists.
                string helicopterTypeForFirstHelicopter = helicopterModelsList[0];
                int helicopterTypeForFirstHelicopterInInt = -1;
                int.TryParse(helicopterTypeForFirstHelicopter, out helicopterTypeForFirstHelicopterInInt);
                SetCurrentHelicopterModelForPilot((HelicopterModelType)helicopterTypeForFirstHelicopterInInt, pilotName);
            }
        }
        /// <summary>
        /// Enum.GetValues returns the levels sorted by value, and the stored level is reread on
        /// every pass. Each sale stores one below the level passed in and refunds based on the cost
        /// of all upgrades of that type, so one sale can drop the level below the remaining loop
        /// values and they are then skipped.
        /// </summary>
        private static void SellAllUpgrades()
        {
            var helicopterTypes = Enum.GetValues(typeof(HelicopterUpgradeType));
            var levels = Enum.GetValues(typeof(HelicopterUpgradeLevel));
            foreach (HelicopterUpgradeType type in helicopterTypes)
            {
                foreach (HelicopterUpgradeLevel level in levels)
                {
                    // The comparison uses int values, so it depends on the upgrade level enum
                    // ordering levels by value.
                    if ((int)CurrentPilot.HelicopterUpgradeLevelOfType(type) >= (int)level)
                        Player.UpgradeManager.SellHelicopterUpgradeForCurrentPilot(level, type);
                }
            }
        }
        /// <summary>
        /// Writes enum ints joined by a literal ","; this must stay equal to
        /// Keys.HelicoptersSeparator, which the readers split on.
        /// </summary>
        private static void SetHelicopterModelsForPilot(HelicopterModelType[] helicopterModelsType, string pilotName)
        {
            string[] helicopterModelsInStrings = new string[helicopterModelsType.Length];
            for (int i = 0; i < helicopterModelsType.Length; i++)
            {
                helicopterModelsInStrings[i] = ((int)helicopterModelsType[i]).ToString();
            }
            string modelsToSet = string.Join(",", helicopterModelsInStrings);
            PlayerPrefsHelper.SetString(GetKeyForHelicoptersForPilot(pilotName), modelsToSet);
        }
        /// <summary>
        /// Same literal "," join for lists already held as strings.
        /// </summary>
        private static void SetHelicopterModelsForPilot(string[] helicopterModelsInStrings, string pilotName)
        {
            string modelsToSet = string.Join(",", helicopterModelsInStrings);
            PlayerPrefsHelper.SetString(GetKeyForHelicoptersForPilot(pilotName), modelsToSet);
        }
        #endregion
    }
    #endregion

    #region MissionHelper
    /// <summary>
    /// Completion is a per-pilot, per-mission, per-degree string flag; a mission counts as
    /// completed only when its stored value is "1".
    /// </summary>
    private static class MissionHelper
    {
        #region Public methods
        public static bool CanPlayMission(string pilotName, string missionName, ComplexityDegree complexityDegree)
        {
            // Starts true, so missions absent from AllMissions, and missions at positions 0 and 1,
            // which the loop skips, are always playable.
            bool canPlayMission = true;
            int firstMission = 2;
            for (int i = firstMission; i < GuiMenuChooseMission.AllMissions.Count; i++)
            {
                if (GuiMenuChooseMission.AllMissions[i].Key == missionName)
                {
                    // Easy needs the previous mission in AllMissions completed at any degree.
                    // Example: the mission at position 3 on Easy unlocks once the mission at
                    // position 2 is done at Easy, Normal or Hard.
                    if (complexityDegree == ComplexityDegree.Easy)
                    {
                        canPlayMission =    IsMissionCompletedForPilot(pilotName, GuiMenuChooseMission.AllMissions[i - 1].Key, ComplexityDegree.Easy) ||
                                            IsMissionCompletedForPilot(pilotName, GuiMenuChooseMission.AllMissions[i - 1].Key, ComplexityDegree.Normal) ||
                                            IsMissionCompletedForPilot(pilotName, GuiMenuChooseMission.AllMissions[i - 1].Key, ComplexityDegree.Hard);
                    }
                    else if (complexityDegree == ComplexityDegree.Normal)
                        canPlayMission = IsMissionCompletedForPilot(pilotName, GuiMenuChooseMission.AllMissions[i].Key, ComplexityDegree.Easy);
                    else if (complexityDegree == ComplexityDegree.Hard)
                        canPlayMission = IsMissionCompletedForPilot(pilotName, GuiMenuChooseMission.AllMissions[i].Key, ComplexityDegree.Normal);

                    // Stops at the first mission whose key matches, so duplicate keys later in the
                    // list are never checked.
                    break;
                }
            }
            return canPlayMission;
        }
        public static bool IsMissionCompletedForPilot(string pilotName, string missionName, ComplexityDegree complexityDegree)
        {
            // Compared as strings against MissionCompleted.ToString(), which is "1".
            return PlayerPrefsHelper.GetString(GetKeyForPilotMission(pilotName, missionName, complexityDegree)) == MissionCompleted.ToString();
        }
        public static void RemoveMissionInfoForPilot(string pilotName)
        {
            // Deletes the key for every complexity degree of every mission in AllMissions, plus
            // the tutorial mission.
            Array complexityDegrees = Enum.GetValues(typeof(ComplexityDegree));
            foreach (ComplexityDegree complexityDegree in complexityDegrees)
            {
                foreach (MissionDescriptionBase missionDescription in GuiMenuChooseMission.AllMissions)
                {
                    PlayerPrefs.DeleteKey(GetKeyForPilotMission(pilotName, missionDescription.Key, complexityDegree));
                }
                // The tutorial key comes from a new MissionDescriptionTutorial instance, created
                // once per degree.
                MissionDescriptionBase tutorialMissionDescriptionForPilot = new MissionDescriptionTutorial();
                PlayerPrefs.DeleteKey(GetKeyForPilotMission(pilotName, tutorialMissionDescriptionForPilot.Key, complexityDegree));
            }
        }
        public static void SetMissionCompletedForPilot(string pilotName, string missionName, ComplexityDegree complexityDegree)
        {
            PlayerPrefsHelper.SetString(GetKeyForPilotMission(pilotName, missionName, complexityDegree), MissionCompleted.ToString());
        }
        #endregion

        #region Private methods
        private static string GetKeyForPilotMission(string pilotName, string missionName, ComplexityDegree complexityDegree)
        {
            // For pilot Pilot1, mission M and a degree whose value is 2 the key is
            // "MissionForPilot_Pilot1_M_2"; pilot names may not contain "_", which keeps the pilot
            // segment intact.
            return Keys.Mission + pilotName + Keys.SubkeySeparator + missionName + Keys.SubkeySeparator + (int)complexityDegree;
        }
        #endregion

        #region Fields
        private const int MissionCompleted = 1;
        #endregion
    }
    #endregion

    #region MoneyPrivate
    /// <summary>
    /// Per-pilot money under Keys.Money plus the pilot's name; the limits sit in the
    /// CurrentPilot.Money setter, not here.
    /// </summary>
    private static class MoneyPrivate
    {
        #region Public methods
        public static int GetMoneyForPilot(string pilotName)
        {
            return PlayerPrefsHelper.GetInt(GetKeyForPilotMoney(pilotName), DefaultMoney);
        }
        public static int GetMoneyForSelectedPilot()
        {
            return GetMoneyForPilot(Pilots.GetSelectedPilotName);
        }
        public static void RemoveMoneyInfoForPilot(string pilotName)
        {
            PlayerPrefs.DeleteKey(GetKeyForPilotMoney(pilotName));
        }
        public static void SetMoneyForPilot(int money, string pilotName)
        {
            PlayerPrefsHelper.SetInt(GetKeyForPilotMoney(pilotName), money);
        }
        public static void SetMoneyForSelectedPilot(int money)
        {
            SetMoneyForPilot(money, Pilots.GetSelectedPilotName);
        }
        #endregion

        #region Private methods
        private static string GetKeyForPilotMoney(string pilotName)
        {
            return Keys.Money + pilotName;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Balance reported for any pilot with no stored money value.
        /// </summary>
        private const int DefaultMoney = 100000;
        #endregion
    }
    #endregion

    #region Pilots
    /// <summary>
    /// Pilot names live in one comma-separated string under Keys.PilotsNames, and the selection is
    /// a position in that list under Keys.IndexOfSelectedPilot, where -1 means none.
    /// </summary>
    private static class Pilots
    {
        #region Properties
        /// <summary>
        /// Parses the names string on every access.
        /// </summary>
        public static int Count { get { return GetPilotsNames().Length; } }
        public static string GetSelectedPilotName
        {
            get
            {
                string selectedPilotName = string.Empty;
                // Goes through GetIndexOfSelectedPilot, so a stored -1 becomes 0 whenever pilots
                // exist.
                int currentPilotIndex = GetIndexOfSelectedPilot();
                if (currentPilotIndex != indexIfNoonePilotWasSelected)
                    selectedPilotName = GetPilotsNames()[currentPilotIndex];

                return selectedPilotName;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Adds new pilot to player prefs.
        /// </summary>
        /// <param name="pilotName">Name of new pilot</param>
        /// <returns>Indicator of successful adding of new pilot</returns>
        public static bool AddNewPilot(string pilotName)
        {
            // Checks run in order and stop at the first failure through &&, so at most one
            // notification appears; the null test comes first because the later checks call
            // methods on the name.
            bool wasAddedSuccessfully = false;
            if (pilotName != null && !ContainsPilot(pilotName) && IsCorrectlyFormated(pilotName) && !IsEmptyName(pilotName))
            {
                // The new pilot goes to the front of Profile.Pilots and becomes Profile.Pilot,
                // after which Profile is told to synchronize with PlayerPrefs.
                var pilotData = new PilotData(pilotName, true);
                Profile.Pilots.Insert(0, pilotData);
                Profile.Pilot = pilotData;
                Profile.SynchronizeWithPlayerPrefs(true);
                wasAddedSuccessfully = true;
            }
            return wasAddedSuccessfully;
        }
        /// <summary>
        /// Compares names exactly and case-sensitively against Profile.Pilots, not against the
        /// stored names string. A match also shows a notification, so this is not a silent query.
        /// </summary>
        public static bool ContainsPilot(string pilotName)
        {
            bool contains = false;
            foreach (PilotData pilot in Profile.Pilots)
            {
                if (pilot.Name == pilotName)
                {
                    contains = true;
                }
            }
            if (contains)
            {
                string alertMassage = LocalizationManager.ToLocalizedString(LocalizationKey.PilotNameExists);
                AlertHelper.AddNotification(alertMassage, autoHide: true, hideAfter: 5);
            }
            return contains;
        }
        /// <summary>
        /// This method deletes one pilot from all pilots.
        /// </summary>
        /// <param name="index">Index of pilot</param>
        public static void DeletePilotByIndex(int index)
        {
            // Per-pilot keys are removed first, while the name is still known, and then the names
            // string is rebuilt without that entry.
            string[] allPilots = GetPilotsNames();
            if (index >= 0 && index < allPilots.Length)
            {
                RemovePilotInfo(allPilots[index]);

                string pilotsNames = string.Empty;
                // Examples with names A,B,C: index 1 gives "A" + "," + "C"; index 0 gives "B,C";
                // index 2 gives "A,B". With a single pilot, index 0 matches both later branches
                // and each gives "".
                if (index >= 1 && index < allPilots.Length - 1)
                    pilotsNames = string.Join(Keys.PilotsNamesSeparator, allPilots, 0, index)
                                    + Keys.PilotsNamesSeparator + string.Join(Keys.PilotsNamesSeparator, allPilots, index + 1, allPilots.Length - index - 1);
                if (index == 0)
                    pilotsNames = string.Join(Keys.PilotsNamesSeparator, allPilots, 1, allPilots.Length - 1);
                if (index == allPilots.Length - 1)
                    pilotsNames = string.Join(Keys.PilotsNamesSeparator, allPilots, 0, allPilots.Length - 1);

                PlayerPrefsHelper.SetString(Keys.PilotsNames, pilotsNames);

                // Keeps the same pilot selected when possible: selected 2 and deleting 0 gives
                // selected 1. Deleting the selected pilot stores -1, which the next
                // GetIndexOfSelectedPilot turns into 0 while pilots remain.
                if (Player.AllPilots.Count == 0)
                {
                    SetIndexOfSelectedPilot(indexIfNoonePilotWasSelected);
                }
                else
                {
                    int currentPilotIndex = GetIndexOfSelectedPilot();
                    if (index <= currentPilotIndex)
                    {
                        if (index == currentPilotIndex)
                            SetIndexOfSelectedPilot(indexIfNoonePilotWasSelected);
                        else
                            SetIndexOfSelectedPilot(currentPilotIndex - 1);
                    }
                }
                // Runs after the key deletions and rewrites above.
                PlayerPrefsHelper.ClearCache();
            }
        }
        public static void DeleteSelectedPilot()
        {
            // With no pilots this is -1, which DeletePilotByIndex ignores.
            int selectedPilotIndex = GetIndexOfSelectedPilot();
            DeletePilotByIndex(selectedPilotIndex);
        }
        public static int GetIndexOfPilot(string pilotName)
        {
            // -1 when not found; with duplicate names the last match wins, and the names string is
            // parsed again on each pass.
            int index = indexIfNoonePilotWasSelected;
            for (int i = 0; i < GetPilotsNames().Length; i++)
            {
                if (GetPilotsNames()[i] == pilotName)
                    index = i;
            }
            return index;
        }
        public static int GetIndexOfSelectedPilot()
        {
            // Reading can write: a stored -1 while pilots exist is changed to 0 and saved, so some
            // pilot is selected whenever any exist. Larger stale indexes are not checked here.
            int selectedPilotIndex = PlayerPrefsHelper.GetInt(Keys.IndexOfSelectedPilot, indexIfNoonePilotWasSelected);
            if (selectedPilotIndex == indexIfNoonePilotWasSelected && GetPilotsNames().Length != 0)
            {
                selectedPilotIndex = 0;
                PlayerPrefsHelper.SetInt(Keys.IndexOfSelectedPilot, selectedPilotIndex);
            }
            return selectedPilotIndex;
        }
        public static string[] GetPilotsNames()
        {
            string allPilotsNames = PlayerPrefsHelper.GetString(Keys.PilotsNames);
            // RemoveEmptyEntries turns a missing or empty string into an empty array and ignores
            // doubled separators.
            return allPilotsNames.Split(Keys.PilotsNamesSeparator.ToCharArray(), (StringSplitOptions.RemoveEmptyEntries));
        }
        public static bool IsCorrectlyFormated(string pilotName)
        {
            // "," would split the name in the names list and "_" would blur key parts, so names
            // containing either are rejected.
            bool formated = pilotName.IndexOf(Keys.PilotsNamesSeparator) == -1;

            if (formated)
                formated = pilotName.IndexOf(Keys.SubkeySeparator) == -1;

            if (!formated)
            {
                string alertMassage = LocalizationManager.ToLocalizedString(LocalizationKey.PilotNameCannotContain);
                // The message is formatted with PilotsNamesSeparator only.
                AlertHelper.AddNotification(string.Format(alertMassage, Keys.PilotsNamesSeparator), autoHide: true, hideAfter: 5);
            }

            return formated;
        }
        public static bool IsEmptyName(string pilotName)
        {
            // Only trailing spaces, newlines and carriage returns are trimmed: "   " counts as
            // empty, while "\t" does not.
            pilotName = pilotName.TrimEnd(new char[] { ' ', '\n', '\r' });
            bool isEmpty = false;
            if (pilotName == string.Empty)
            {
                isEmpty = true;
                string alertMassage = LocalizationManager.ToLocalizedString(LocalizationKey.PilotNameEmpty);
                AlertHelper.AddNotification(alertMassage, autoHide: true, hideAfter: 5);
            }
            return isEmpty;
        }
        /// <summary>
        /// This method remove all pilots from all pilots.
        /// </summary>
        public static void RemoveAllPilots()
        {
            // The count is taken once before the loop. Each pass selects index 0 and deletes it,
            // because DeleteSelectedPilot acts on the stored index.
            int allPilotsCount = GetPilotsNames().Length;
            for (int i = 0; i < allPilotsCount; i++)
            {
                SetIndexOfSelectedPilot(0);
                DeleteSelectedPilot();
            }
            // After the loop the names key is deleted and the selection stored as -1 regardless of
            // what the loop left.
            PlayerPrefs.DeleteKey(Keys.PilotsNames);
            SetIndexOfSelectedPilot(indexIfNoonePilotWasSelected);
        }
        public static int SetIndexOfSelectedPilot(int index)
        {
            // Returns the index actually stored: the argument when it is in [0, Count), otherwise
            // -1, which is also written.
            int indexToSet = index;
            if (index >= 0 && index < Count)
            {
                PlayerPrefsHelper.SetInt(Keys.IndexOfSelectedPilot, index);
            }
            else
            {
                indexToSet = indexIfNoonePilotWasSelected;
                PlayerPrefsHelper.SetInt(Keys.IndexOfSelectedPilot, indexIfNoonePilotWasSelected);
            }

            return indexToSet;
        }
        #endregion

        #region Private methods
        private static void RemovePilotInfo(string pilotName)
        {
            // Upgrade info is removed before helicopter info because it enumerates the owned-model
            // list that the helicopter removal deletes.
            Player.Frag.RemoveFragInfoForPilot(pilotName);
            MoneyPrivate.RemoveMoneyInfoForPilot(pilotName);
            ExperienceHelper.RemoveExperienceInfoForPilot(pilotName);
            UpgradeManager.RemoveUpgradeInfoForPilot(pilotName);
            HelicopterManager.RemoveHelicopterInfoForPilot(pilotName);
            MissionHelper.RemoveMissionInfoForPilot(pilotName);
        }
        #endregion

        #region Fields
        /// <summary>
        /// Sentinel stored and compared whenever no pilot is selected.
        /// </summary>
        private static int indexIfNoonePilotWasSelected = -1;
        #endregion
    }
    #endregion

    #region TeamManager
    /// <summary>
    /// One team per pilot under Keys.Team plus the pilot's name.
    /// </summary>
    private static class TeamManager
    {
        #region Public methods
        public static Team GetTeamForPilot(string pilotName)
        {
            // Defaults to Team.Team1 when nothing is stored.
            return (Team)PlayerPrefsHelper.GetInt(GetKeyForPilotTeam(pilotName), (int)Team.Team1);
        }
        public static void RemoveTeamInfoForPilot(string pilotName)
        {
            PlayerPrefs.DeleteKey(GetKeyForPilotTeam(pilotName));
        }
        public static void SetTeamForPilot(Team team, string pilotName)
        {
            PlayerPrefsHelper.SetInt(GetKeyForPilotTeam(pilotName), (int)team);
        }
        #endregion

        #region Private methods
        private static string GetKeyForPilotTeam(string pilotName)
        {
            return Keys.Team + pilotName;
        }
        #endregion
    }
    #endregion

    #region UpgradeManager
    /// <summary>
    /// Upgrade levels are stored as ints, one key per pilot, model and upgrade type; a missing key
    /// reads as level 0.
    /// </summary>
    private static class UpgradeManager
    {
        #region Public methods
        /// <summary>
        /// Buys upgrade of the current pilot.
        /// </summary>
        /// <param name="helicopterUpgradeLevel">Level of upgrade to buy</param>
        /// <param name="helicopterUpgradeType">Type of upgrade to buy</param>
        /// <returns>Buy is successful</returns>
        public static bool BuyHelicopterUpgradeForCurrentPilot(HelicopterUpgradeLevel helicopterUpgradeLevel, HelicopterUpgradeType helicopterUpgradeType)
        {
            // Only the balance is checked before the requested level is written for the current
            // model; the cost comes from MoneyHelper for that model, type and level.
            bool buySuccess = false;
            int cost = MoneyHelper.GetCostOfUpgrade(CurrentPilot.HelicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel);
            if (CurrentPilot.Money >= cost)
            {
                buySuccess = true;
                // Money is deducted before the level is stored, and both act on the pilot selected
                // at the time of the call.
                CurrentPilot.Money -= cost;
                SetHelicopterUpgradeLevelForPilotAndHelicopterAndType(Player.CurrentPilot.Name, CurrentPilot.HelicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel);
            }

            return buySuccess;
        }
        public static HelicopterUpgradeLevel GetHelicopterUpgradeLevelForPilotAndHelicopterAndType(string pilotName, HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType)
        {
            return (HelicopterUpgradeLevel)PlayerPrefsHelper.GetInt(GetKeyHelicopterUpgradeType(pilotName, helicopterModelType, helicopterUpgradeType), 0);
        }
        /// <summary>
        /// Reads the owned list to know which models' keys to delete, so it must run before the
        /// helicopter keys are removed.
        /// </summary>
        public static void RemoveUpgradeInfoForPilot(string pilotName)
        {
            HelicopterModelType[] helicopterModels = HelicopterManager.GetHelicopterModelsForPilot(pilotName);
            foreach (HelicopterModelType helicopterModel in helicopterModels)
            {
                RemoveUpgradeInfoForPilotForHelicopter(pilotName, helicopterModel);
            }
        }
        public static void RemoveUpgradeInfoForPilotForHelicopter(string pilotName, HelicopterModelType helicopterModel)
        {
            // Each upgrade type is listed by name; a type not listed here keeps its key after
            // removal.
            PlayerPrefs.DeleteKey(GetKeyHelicopterUpgradeType(pilotName, helicopterModel, HelicopterUpgradeType.Speed));
            PlayerPrefs.DeleteKey(GetKeyHelicopterUpgradeType(pilotName, helicopterModel, HelicopterUpgradeType.Strength));
            PlayerPrefs.DeleteKey(GetKeyHelicopterUpgradeType(pilotName, helicopterModel, HelicopterUpgradeType.Bullet));
            PlayerPrefs.DeleteKey(GetKeyHelicopterUpgradeType(pilotName, helicopterModel, HelicopterUpgradeType.Rocket));
            PlayerPrefs.DeleteKey(GetKeyHelicopterUpgradeType(pilotName, helicopterModel, HelicopterUpgradeType.AutoAimingRocket));
        }
        /// <summary>
        /// Returns false and changes nothing for HelicopterUpgradeLevel.WithoutUpgrade.
        /// </summary>
        public static bool SellHelicopterUpgradeForCurrentPilot(HelicopterUpgradeLevel currentHelicopterUpgradeLevel, HelicopterUpgradeType helicopterUpgradeType)
        {
            bool selledSuccessfully = false;
            if (currentHelicopterUpgradeLevel != HelicopterUpgradeLevel.WithoutUpgrade)
            {
                // The refund is based on the cost of all upgrades of this type for the current
                // pilot, not on the single level passed in.
                int costOfAllUpgrades = MoneyHelper.GetCostOfAllUpgradesForCurrentPilotForUpgradeType(helicopterUpgradeType);
                selledSuccessfully = true;
                // Truncates toward zero like the model refund.
                CurrentPilot.Money += (int)(costOfAllUpgrades * MoneyHelper.MoneyBackPercentage);
                // Stores the enum value one below the level passed in, not one below the stored
                // level.
                SetHelicopterUpgradeLevelForPilotAndHelicopterAndType(Player.CurrentPilot.Name, CurrentPilot.HelicopterModelType, helicopterUpgradeType, currentHelicopterUpgradeLevel - 1);
            }
            return selledSuccessfully;
        }
        public static void SetHelicopterUpgradeLevelForPilotAndHelicopterAndType(string pilotName, HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
        {
            PlayerPrefsHelper.SetInt(GetKeyHelicopterUpgradeType(pilotName, helicopterModelType, helicopterUpgradeType), (int)helicopterUpgradeLevel);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// For pilot Pilot1, a model whose value is 3 and an upgrade type whose value is 1 the key
        /// is "HelicopterUpgradeLevel_Pilot1_3_1".
        /// </summary>
        private static string GetKeyHelicopterUpgradeType(string pilotName, HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType)
        {
            return Keys.HelicopterUpgradeLevel + pilotName + Keys.SubkeySeparator + (int)helicopterModelType + Keys.SubkeySeparator + (int)helicopterUpgradeType;
        }
        #endregion
    }
    #endregion

    #region Keys
    /// <summary>
    /// Prefixes ending in "_" are followed by a pilot name and sometimes further parts; the rest
    /// are whole keys for values shared by all pilots.
    /// </summary>
    private static class Keys
    {
        #region Public fields
        public const string AccelerometerAngle = "AccelerometerAngle";
        public const string AccelerometerHorizontalSensitivity = "AccelerometerHorizontalSensitivity";
        public const string AccelerometerVerticalSensitivity = "AccelerometerVerticalSensitivity";
        public const string CalibrationX = "CalibrationX";
        public const string CalibrationY = "CalibrationY";
        public const string CalibrationZ = "CalibrationZ";
        public const string ControlType = "ControlType";
        public const string Country = "CountryForPilot_";
        public const string CurrentHelicopterForPilot = "CurrentHelicopterForPilot_";
        public const string Experience = "ExperienceForPilot_";
        public const string FragForPilot = "FragForPilot_";
        public const string Helicopter = "HelicopterForPilot_";
        public const string HelicopterUpgradeLevel = "HelicopterUpgradeLevel_";
        public const string HelicoptersForPilot = "HelicoptersForPilot_";
        /// <summary>
        /// SetHelicopterModelsForPilot joins with a literal ",", so changing this constant alone
        /// would make reads split on a different character than writes use.
        /// </summary>
        public const string HelicoptersSeparator = ",";
        public const string IndexOfSelectedPilot = "IndexOfSelectedPilot";
        public const string Language = "Language";
        public const string LastReadNewsId = "LastReadNewsId";
        public const string Mission = "MissionForPilot_";
        public const string Money = "MoneyForPilot_";
        public const string MusicVolume = "MusicVolume";
        public const string PilotsNames = "PilotsNames";
        /// <summary>
        /// Pilot names are rejected when they contain this separator, which keeps each name one
        /// entry in the list.
        /// </summary>
        public const string PilotsNamesSeparator = ",";
        public const string ProfileLastTimeSynchronized = "ProfileLastTimeSynchronized";
        public const string RestoreForProVersion = "RestoreForProVersion";
        public const string SoundVolume = "SoundVolume";
        /// <summary>
        /// Joins key parts in the mission and upgrade keys; pilot names containing it are rejected.
        /// </summary>
        public const string SubkeySeparator = "_";
        public const string SuggestionForRate = "SuggestionForRate";
        public const string Team = "TeamForPilot_";
        #endregion
    }
    #endregion

    #endregion

    #region Public constructors
    /// <summary>
    /// Creates an object with no fields; all data access goes through the static nested classes.
    /// </summary>
    public Player()
    {
    }
    #endregion
}
