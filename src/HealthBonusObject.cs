/*
 * Like the bullet pickup, but adds 1000 hit points to the local player's helicopter and shows the
 * hit-points message before the base pickup runs.
 */
using Assets.Scripts.Localization;
using UnityEngine;

public class HealthBonusObject : BonusObjectBase
{
    protected override void OnHelicopterEnter(Helicopter helicopter)
    {
        if (helicopter.IsMine)
        {
            AudioManager.Play(AudioEvent.PickUpHealth, 1, 1f);
            helicopter.HelicopterInfo.HitPoints += 1000;
            GuiManager.Instance.AddMessage(LocalizationManager.ToLocalizedString(LocalizationKey.HitPointsFull), 5);
        }

        base.OnHelicopterEnter(helicopter);
    }
}
