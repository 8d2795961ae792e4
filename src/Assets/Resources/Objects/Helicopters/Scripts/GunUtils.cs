/*
 * Drives a helicopter's weapons each frame through timer-gated firing. For the local helicopter it
 * turns control input into fire flags, allowed only while ammunition remains, and fires an
 * auto-aiming rocket when AutoAimingManager holds a lock. For any helicopter, rockets and bullets
 * fire from those flags when their timers are ready.
 */
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public static class GunUtils
    {
        public static void UpdateGuns(this Helicopter helicopter, ActionTimer machineGunTimer, ActionTimer rocketTimer, ActionTimer autoAimingRocketTimer)
        {
            if (helicopter.IsLocal)
            {
                helicopter.IsFireBullet = helicopter.ControlAxis.IsFireBullet && helicopter.HelicopterInfo.Bullets > 0;
                helicopter.IsFireRocket = helicopter.ControlAxis.IsFireRocket && helicopter.HelicopterInfo.Rockets > 0;
                helicopter.IsFireIrcm = helicopter.ControlAxis.IsFireIRCM;
                // Tick runs first, so the auto-aim timer advances each local frame even when
                // nothing is fired.
                if (autoAimingRocketTimer.Tick(Time.deltaTime) && helicopter.IsActive && helicopter.ControlAxis.IsFireAutoAimingRocket && AutoAimingManager.IsAimTaken)
                {
                    AutoAimingManager.FireRocket(helicopter);
                    autoAimingRocketTimer.ResetTimer();
                }
            }
            if (rocketTimer.Tick(Time.deltaTime) && helicopter.IsFireRocket)
            {
                helicopter.FireRocket();
                rocketTimer.ResetTimer();
            }
            if (machineGunTimer.Tick(Time.deltaTime) && helicopter.IsFireBullet)
            {
                helicopter.FireBullet();
                machineGunTimer.ResetTimer();
            }
            // IRCM fires only for the player's own helicopter and only with energy full, within
            // 0.001 of MaxEnergy.
            if (helicopter.IsFireIrcm && helicopter.IsMine && System.Math.Abs(helicopter.HelicopterInfo.Energy - helicopter.HelicopterInfo.MaxEnergy) < 0.001)
            {
                helicopter.FireIrcm();
            }
        }
    }
}
