/*
 * Describes the Shield bonus: localized name and description, gold prices for a day, week and
 * month, and its icon, layered on the countdown in UpgradeBonusBase.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Scripts.World.Players.PilotData.UpgradeBonus
{
    public class UpgradeBonusShield : UpgradeBonusBase
    {
        /// <summary>
        /// Display-only instance with no time left, built by GetInstance(UpgradeBonus).
        /// </summary>
        public UpgradeBonusShield()
        {
        }

        /// <summary>
        /// The seconds passed in are already reduced for elapsed time by GetInstance.
        /// </summary>
        public UpgradeBonusShield(double leftSeconds)
            : base(leftSeconds)
        {
        }

        public override string Description
        {
            get { return LocalizationManager.ToLocalizedString(LocalizationKey.BoostShieldDescription); }
        }

        public override string Name
        {
            get { return LocalizationManager.ToLocalizedString(LocalizationKey.BoostShieldName); }
        }

        public override int PriceInGoldForOneDay
        {
            get
            {
                // Truncating division: a ValueInSilver of 30000 gives 3, and 9999 gives 0.
                return PriceManager.GetPrice(Product.BootsShieldDay).ValueInSilver / 10000;
            }
        }

        public override int PriceInGoldForOneMonth
        {
            get
            {
                return PriceManager.GetPrice(Product.BootsShieldMonth).ValueInSilver / 10000;
            }
        }

        public override int PriceInGoldForOneWeek
        {
            get
            {
                return PriceManager.GetPrice(Product.BootsShieldWeek).ValueInSilver / 10000;
            }
        }

        public override Texture Texture
        {
            get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeIconShield"]; }
        }

        /// <summary>
        /// Identifies the type in the pilot's bonus list and in saved XML.
        /// </summary>
        public override UpgradeBonus UpgradeBonus
        {
            get { return UpgradeBonus.Shield; }
        }
    }
}
