/*
 * Turns installed upgrade bonuses into gameplay factors. Each getter asks UpgradeBonusHelper
 * whether one UpgradeBonus value is installed, then returns its constant or a neutral fallback.
 * Nothing is cached here, so every call repeats the check.
 */
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info
{
    internal static class HelicopterBoosts
    {
        #region Constants

        /// <summary>
        /// Doubles the value: 50 times 2 gives 100.
        /// </summary>
        private const float EnergyMultiplier = 2;
        /// <summary>
        /// A 1.3 factor: 100 times 1.3 gives 130. MoneyPercentage uses the same figure.
        /// </summary>
        private const float ExperiencePercentage = 1.3f;
        private const float MoneyPercentage = 1.3f;
        private const float RegenarationSpeed = 3;
        /// <summary>
        /// The only constant below 1: 100 times 0.7 gives 70.
        /// </summary>
        private const float ShieldPercentage = 0.7f;
        #endregion

        #region Methods

        public static float GetEnergyMultiplier()
        {
            // The Gesture bonus is the one that unlocks the energy multiplier.
            if (UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Gesture))
                return EnergyMultiplier;

            // Falls back to 1, which leaves a multiplied value unchanged.
            return 1;
        }

        public static float GetExperiencePercentage()
        {
            if (UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Xp))
                return ExperiencePercentage;

            return 1;
        }

        public static float GetMoneyPercentage()
        {
            if (UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Silver))
                return MoneyPercentage;

            return 1;
        }

        /// <summary>
        /// Unlike the other getters, this one falls back to 0 rather than 1 when Repair is missing.
        /// </summary>
        public static float GetRegenarationSpeed()
        {
            if (UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Repair))
                return RegenarationSpeed;

            return 0;
        }

        public static float GetShieldPercentage()
        {
            if (UpgradeBonusHelper.IsUpgradeBonusInstalled(UpgradeBonus.Shield))
                return ShieldPercentage;

            return 1;
        }
        #endregion
    }
}
