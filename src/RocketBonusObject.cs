using Assets.Scripts.Localization;
using UnityEngine;

public class RocketBonusObject : BonusObjectBase
{
    protected override void OnHelicopterEnter(Helicopter helicopter)
    {
        if (helicopter.IsMine)
        {
            AudioManager.Play(AudioEvent.PickUpWeapon, 1, 1f);
            // Both rocket kinds are filled with a fixed 1000 each.
            helicopter.HelicopterInfo.Rockets += 1000;
            helicopter.HelicopterInfo.AutoAimingRockets += 1000;
            GuiManager.Instance.AddMessage(LocalizationManager.ToLocalizedString(LocalizationKey.MissilesFull), 5);
        }

        base.OnHelicopterEnter(helicopter);
    }
}
