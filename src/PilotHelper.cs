using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData;
using Irrelevant.Assets.Scripts.GuiMenu;

/// <summary>
/// Creates pilots and updates what depends on the selected pilot.
/// </summary>
public static class PilotHelper
{
    #region Constants and Fields

    /// <summary>
    /// The limit that GuiMenuProfile checks before it offers to create a pilot.
    /// </summary>
    private const int MaxPilotsCount = 5;

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Adds a new pilot with the given name, selects it and saves the profile. An empty name, a
    /// name already taken and a sixth pilot are refused with a notification.
    /// </summary>
    /// <returns>Value indicating whether the pilot has been created.</returns>
    public static bool CreateNewPilot(string name)
    {
        string refusal = null;
        if (string.IsNullOrEmpty(name))
        {
            refusal = LocalizationManager.ToLocalizedString(LocalizationKey.PilotNameEmpty);
        }
        else if (Profile.Pilots.Exists(pilot => pilot.Name == name))
        {
            refusal = LocalizationManager.ToLocalizedString(LocalizationKey.PilotNameExists);
        }
        else if (Profile.PilotsCount >= MaxPilotsCount)
        {
            refusal = LocalizationManager.ToLocalizedString(LocalizationKey.CannotCreateMoreThanFivePilots);
        }

        if (refusal != null)
        {
            AlertHelper.AddNotification(refusal);
            return false;
        }

        var newPilot = new PilotData(name, true);
        Profile.Pilots.Add(newPilot);

        // The setter unselects the other pilots and saves the profile.
        Profile.Pilot = newPilot;
        return true;
    }

    /// <summary>
    /// Shows the helicopter of the newly selected pilot and lets the mission list pick that
    /// pilot's mission again.
    /// </summary>
    public static void OnPilotChange()
    {
        GuiMenuChooseMission.PilotChanged = true;
        GuiMenuCommon.Helicopter.InitializeHelicopter();
    }

    #endregion
}
