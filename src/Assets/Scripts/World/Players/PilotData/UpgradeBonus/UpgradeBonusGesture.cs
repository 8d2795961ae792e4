/*
 * Supplies the Gesture bonus's localized name and description, gold prices per day, week and
 * month, and menu icon to the timed logic in UpgradeBonusBase.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Scripts.World.Players.PilotData.UpgradeBonus
{
    public class UpgradeBonusGesture : UpgradeBonusBase
    {
        /// <summary>
        /// Timeless instance used by GetInstance(UpgradeBonus) to read display data and prices.
        /// </summary>
        public UpgradeBonusGesture()
        {
        }

        /// <summary>
        /// Takes seconds already aged by GetInstance; the base stamps them with the current UTC
        /// time.
        /// </summary>
        public UpgradeBonusGesture(double leftSeconds)
            : base(leftSeconds)
        {
        }

        public override string Description
        {
            get { return LocalizationManager.ToLocalizedString(LocalizationKey.BoostGestureDescription); }
        }

        public override string Name
        {
            get { return LocalizationManager.ToLocalizedString(LocalizationKey.BoostGestureName); }
        }

        public override int PriceInGoldForOneDay
        {
            get
            {
                // Integer division by 10000 truncates: 25000 gives 2, and any ValueInSilver under
                // 10000 gives 0.
                return PriceManager.GetPrice(Product.BootsGestureDay).ValueInSilver / 10000;
            }
        }

        public override int PriceInGoldForOneMonth
        {
            get
            {
                return PriceManager.GetPrice(Product.BootsGestureMonth).ValueInSilver / 10000;
            }
        }

        public override int PriceInGoldForOneWeek
        {
            get
            {
                return PriceManager.GetPrice(Product.BootsGestureWeek).ValueInSilver / 10000;
            }
        }

        public override Texture Texture
        {
            get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeIconGesture"]; }
        }

        /// <summary>
        /// Tag that GetInstalledUpgradeBonus matches on and that Serialize writes as the b
        /// attribute.
        /// </summary>
        public override UpgradeBonus UpgradeBonus
        {
            get { return UpgradeBonus.Gesture; }
        }
    }
}
