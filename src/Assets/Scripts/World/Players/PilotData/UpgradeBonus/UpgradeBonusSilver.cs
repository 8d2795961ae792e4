/*
 * Silver bonus subclass: returns its localized text, per-period gold prices from PriceManager and
 * its menu icon, while UpgradeBonusBase handles expiry and XML.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Scripts.World.Players.PilotData.UpgradeBonus
{
    public class UpgradeBonusSilver : UpgradeBonusBase
    {
        /// <summary>
        /// No remaining time; serves only lookups of text, icon and price.
        /// </summary>
        public UpgradeBonusSilver()
        {
        }

        /// <summary>
        /// Remaining seconds arrive already aged; the base records the current UTC time as their
        /// stamp.
        /// </summary>
        public UpgradeBonusSilver(double leftSeconds)
            : base(leftSeconds)
        {
        }

        public override string Description
        {
            get { return LocalizationManager.ToLocalizedString(LocalizationKey.BoostSilverDescription); }
        }

        public override string Name
        {
            get { return LocalizationManager.ToLocalizedString(LocalizationKey.BoostSilverName); }
        }

        public override int PriceInGoldForOneDay
        {
            get
            {
                // The silver value is divided by 10000 as integers, so 45000 becomes 4.
                return PriceManager.GetPrice(Product.BootsSilverDay).ValueInSilver / 10000;
            }
        }

        public override int PriceInGoldForOneMonth
        {
            get
            {
                return PriceManager.GetPrice(Product.BootsSilverMonth).ValueInSilver / 10000;
            }
        }

        public override int PriceInGoldForOneWeek
        {
            get
            {
                return PriceManager.GetPrice(Product.BootsSilverWeek).ValueInSilver / 10000;
            }
        }

        public override Texture Texture
        {
            // Looks the icon up by path in the menu manager's texture collection.
            get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeIconSilver"]; }
        }

        public override UpgradeBonus UpgradeBonus
        {
            get { return UpgradeBonus.Silver; }
        }
    }
}
