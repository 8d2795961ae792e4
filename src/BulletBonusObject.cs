/*
 * When the local player's helicopter enters, plays a sound, adds 1000 bullets and posts a message
 * with 5 as its second argument. For any helicopter, the base then raises PickedUp and destroys
 * the pickup.
 */
using Assets.Scripts.Localization;
using UnityEngine;

public class BulletBonusObject : BonusObjectBase
{
    protected override void OnHelicopterEnter(Helicopter helicopter)
    {
        if (helicopter.IsMine)
        {
            AudioManager.Play(AudioEvent.PickUpWeapon, 1, 1f);
            helicopter.HelicopterInfo.Bullets += 1000;
            GuiManager.Instance.AddMessage(LocalizationManager.ToLocalizedString(LocalizationKey.BulletsFull), 5);
        }

        base.OnHelicopterEnter(helicopter);
    }
}
