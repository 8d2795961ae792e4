/*
 * Draws the boosts menu on each GUI pass and handles its clicks. OnGui draws the back button and
 * title, the top navigation buttons, the buy buttons, one icon per upgrade bonus value, and a
 * pointer with the description under the selected bonus. Awake resets the state to the Shield
 * bonus with no confirmation pending, so it has to run before the menu is drawn. The selected
 * bonus is changed by icon clicks and drives every price, purchase, description and the pointer
 * position. Paid purchases use a two-step confirmation held in one static flag, which the day,
 * week and month handlers share and which the alert calls back into.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

namespace Assets.Scripts.GuiMenu
{
    public static class GuiMenuUpgradeBonus
    {
        /// <summary>
        /// The bonus whose icon was last clicked. Prices, purchases, the description text and the
        /// pointer x position are all taken from it.
        /// </summary>
        private static UpgradeBonus currentUpgradeBonus;

        /// <summary>
        /// True from the first buy click that opens a confirmation alert until the confirm or
        /// refuse callback. While it is true, whichever of the three paid handlers runs performs
        /// its purchase instead of asking again.
        /// </summary>
        private static bool isConfirmToBuyShowed;

        public static void Awake()
        {
            currentUpgradeBonus = UpgradeBonus.Shield;

            isConfirmToBuyShowed = false;
        }

        public static void Back()
        {
            // Moves to the main menu with 0.3 as the second argument, where the hangar and shop
            // jumps pass 0.
            GuiMenuCommon.Click.OnNextDialogClick(GameDialog.MainMenu, 0.3f);
        }

        public static void OnGui()
        {
            // Immediate-mode GUI paints in call order, so later calls draw over earlier ones
            // within the same pass.
            DrawDialogName();
            DrawTopButtons();
            DrawBuyButtons();
            DrawIcons();
            DrawPointer();
        }

        public static void Update()
        {
            GuiMenuCommon.RotateHelicopterTouch.UpdateTouchForRotation();
        }

        private static void DrawBuyButtons()
        {
            // Once the free use is spent, the three slots offer paid day, week and month. Before
            // that, the left slot is a free hour and the paid day and week move to the centre and
            // right, which drops the month option.
            if (UpgradeBonusHelper.IsUpgradeBonusFreeUsed(currentUpgradeBonus))
            {
                GuiMenuCommon.Draw.DrawTopLeftButton(5, 378, LocalizationManager.ToLocalizedString(LocalizationKey.Day), OnBuyDayClick, true, false, false, true, UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneDay(currentUpgradeBonus), true);
                GuiMenuCommon.Draw.DrawTopCentralButton(5, 378, LocalizationManager.ToLocalizedString(LocalizationKey.Week), OnBuyWeekClick, true, false, false, true, UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneWeek(currentUpgradeBonus), true);
                GuiMenuCommon.Draw.DrawTopRightButton(5, 378, LocalizationManager.ToLocalizedString(LocalizationKey.Month), OnBuyMonthClick, true, false, false, true, UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneMonth(currentUpgradeBonus), true);
            }
            else
            {
                // The free hour passes false and 0 where the paid buttons pass true and a gold
                // price, and its handler buys without confirmation.
                GuiMenuCommon.Draw.DrawTopLeftButton(5, 378, LocalizationManager.ToLocalizedString(LocalizationKey.Hour), OnBuyFreeClick, true, false, false, false, 0, true);
                GuiMenuCommon.Draw.DrawTopCentralButton(5, 378, LocalizationManager.ToLocalizedString(LocalizationKey.Day), OnBuyDayClick, true, false, false, true, UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneDay(currentUpgradeBonus), true);
                GuiMenuCommon.Draw.DrawTopRightButton(5, 378, LocalizationManager.ToLocalizedString(LocalizationKey.Week), OnBuyWeekClick, true, false, false, true, UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneWeek(currentUpgradeBonus), true);
            }
        }

        private static void DrawDialogName()
        {
            var title = LocalizationManager.ToLocalizedString(LocalizationKey.Back);

            GuiMenuCommon.Draw.DrawMainTopButton(title, Back, true);

            GuiMenuCommon.Draw.DrawTitle(LocalizationManager.ToLocalizedString(LocalizationKey.Boosts), null);
        }

        private static void DrawIcons()
        {
            // Slot index for both the icon and its caption. It counts up once per enum value, so
            // icons are laid out in the order Enum.GetValues returns them.
            int iconCount = 0;
            foreach (UpgradeBonus upgradeBonus in System.Enum.GetValues(typeof(UpgradeBonus)))
            {
                bool isUpgradeBonusInstalled = UpgradeBonusHelper.IsUpgradeBonusInstalled(upgradeBonus);
                // The icon and its caption both carry the bonus in their argument array, so
                // OnIconClick can tell which one was hit. The equality test marks the selected
                // bonus.
                GuiMenuCommon.Draw.DrawIcon(UpgradeBonusHelper.GetIconForUpgradeBonus(upgradeBonus), UpgradeBonusHelper.GetNameForUpgradeBonus(upgradeBonus), OnIconClick, new object[] { upgradeBonus }, iconCount, 5, currentUpgradeBonus == upgradeBonus, false, true, 1f, true, 0, false, false, 0f, false, -20, false);
                // An installed bonus shows its remaining time, truncated to whole seconds by the
                // int cast. Otherwise the not-installed text is shown.
                string text = isUpgradeBonusInstalled ? MoneyHelper.GetFormattedTimeHourMinutesString((int)UpgradeBonusHelper.GetSecondsLeftForUpgradeBonusInstalled(upgradeBonus), true, true, false) : LocalizationManager.ToLocalizedString(LocalizationKey.NotInstalled);
                GuiMenuCommon.Draw.DrawStringOnIcon(text, null, OnIconClick, new object[] { upgradeBonus }, iconCount, 5, currentUpgradeBonus == upgradeBonus, !isUpgradeBonusInstalled, true, 1f, true, 0, false, isUpgradeBonusInstalled);

                ++iconCount;
            }
        }

        private static void DrawPointer()
        {
            int horizontalOffset = 30;
            var texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLabelBox"];
            // The unscaled anchor is 0, so x = 0*H + (left - 0)*S, and left is 83*H/S. That makes
            // x about 83*H, while the width scales with H. The box is raised by horizontalOffset
            // and made taller by the same amount.
            Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndWidth, (int)(83 * DeviceMultipliers.HorizontalMultiplier / DeviceMultipliers.SizeMultiplier), 454 - horizontalOffset, texture.width, texture.height + horizontalOffset, 0, 408);
            GUI.DrawTexture(rect, texture);

            var textureC = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeLabelPointer"];
            int arrowOffset = 162;
            // Pointer x is 162*(n+1) - 33 for the bonus's numeric value n, with its unscaled
            // anchor at 162*(n+1). For example, n = 0 gives 129 and n = 1 gives 291. It sits just
            // under the box, overlapping it by 2.
            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, arrowOffset * ((int)currentUpgradeBonus + 1) - 33, 454 + texture.height - 2, textureC.width, textureC.height, arrowOffset * ((int)currentUpgradeBonus + 1), 408);
            GUI.DrawTexture(rect, textureC);

            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 83, 454 - horizontalOffset, texture.width, texture.height + horizontalOffset, 480, 408);
            FontHelper.SetFontSize(FontSize.Pt30);

            // GUIStyle is a reference type, so these assignments change whatever instance
            // LabelStyle returns, not a private copy.
            var style = StyleHelper.LabelStyle;
            style.normal.textColor = ColorHelper.AlmostWhiteColor;
            style.alignment = TextAnchor.MiddleCenter;
            LabelHelper.GuiLabel(rect, UpgradeBonusHelper.GetDescriptionForUpgradeBonus(currentUpgradeBonus), style);
        }

        private static void DrawTopButtons()
        {
            int top = 70;
            int leftWidth = 180;

            // While the pilot owns fewer helicopters than the shop count, a shop button is shown
            // and armament takes the centre slot. Otherwise armament alone takes the left slot,
            // moved right by the difference between the right and centre button offsets.
            if (Profile.Pilot.HelicoptersCount < GuiMenuShop.HelicoptersForShopCount)
            {
                GuiMenuCommon.Draw.DrawTopLeftButton(leftWidth, top, LocalizationManager.ToLocalizedString(LocalizationKey.HeliShop), OnShopClick, Profile.Pilot.HelicoptersCount < GuiMenuShop.HelicoptersForShopCount, false, false, false, 0, true);
                GuiMenuCommon.Draw.DrawTopCentralButton(leftWidth, top, LocalizationManager.ToLocalizedString(LocalizationKey.Armament), OnHangarClick, true, false, false, false, 0, true);
            }
            else
            {
                var lefth = leftWidth + (Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowRightButtonLeftOffset - Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowRightLeftCentralButtonLeftOffset);
                GuiMenuCommon.Draw.DrawTopLeftButton(lefth, top, LocalizationManager.ToLocalizedString(LocalizationKey.Armament), OnHangarClick, true, false, false, false, 0, true);
            }
            // The boosts button gets a null handler, since this dialog is the boosts dialog
            // itself.
            GuiMenuCommon.Draw.DrawTopRightButton(leftWidth, top, LocalizationManager.ToLocalizedString(LocalizationKey.Boosts), null, true, true, false, false, 0, true);
        }

        /// <summary>
        /// The first call checks gold. If there is enough, it sets the flag and opens an alert
        /// whose confirm callback is this same method with the same arguments; that second call
        /// buys one day and toggles the flag back to false. Too little gold shows the shortage
        /// message with the price and leaves the flag unset. Refusing runs OnBuyRefuse.
        /// </summary>
        private static void OnBuyDayClick(object[] objects)
        {
            if (isConfirmToBuyShowed)
            {
                UpgradeBonusHelper.BuyUpgradeBonusForOneDay(currentUpgradeBonus);
                isConfirmToBuyShowed = !isConfirmToBuyShowed;
            }
            else
            {
                int price = UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneDay(currentUpgradeBonus);
                if (Profile.Pilot.Gold >= price)
                {
                    isConfirmToBuyShowed = !isConfirmToBuyShowed;
                    AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation), string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.DoYouReallyWantToBuyFor), UpgradeBonusHelper.GetNameForUpgradeBonus(currentUpgradeBonus), MoneyHelper.GetFormattedMoneyString(price, false)), true, OnBuyDayClick, objects, OnBuyRefuse, null, false, 0f, true, false, false);
                }
                else
                {
                    GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, price });
                }
            }
        }

        /// <summary>
        /// The free hour needs no gold check or confirmation here.
        /// </summary>
        private static void OnBuyFreeClick(object[] objects)
        {
            UpgradeBonusHelper.BuyUpgradeBonusFree(currentUpgradeBonus);
        }

        /// <summary>
        /// Same two-step flow as OnBuyDayClick, using the month price and the month purchase.
        /// </summary>
        private static void OnBuyMonthClick(object[] objects)
        {
            if (isConfirmToBuyShowed)
            {
                UpgradeBonusHelper.BuyUpgradeBonusForOneMonth(currentUpgradeBonus);
                isConfirmToBuyShowed = !isConfirmToBuyShowed;
            }
            else
            {
                int price = UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneMonth(currentUpgradeBonus);
                if (Profile.Pilot.Gold >= price)
                {
                    isConfirmToBuyShowed = !isConfirmToBuyShowed;
                    AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation), string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.DoYouReallyWantToBuyFor), UpgradeBonusHelper.GetNameForUpgradeBonus(currentUpgradeBonus), MoneyHelper.GetFormattedMoneyString(price, false)), true, OnBuyMonthClick, objects, OnBuyRefuse, null, false, 0f, true, false, false);
                }
                else
                {
                    GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, price });
                }
            }
        }

        /// <summary>
        /// Clears the flag so the next paid click asks again instead of buying.
        /// </summary>
        private static void OnBuyRefuse(object[] objects)
        {
            isConfirmToBuyShowed = false;
        }

        /// <summary>
        /// Same two-step flow as OnBuyDayClick, using the week price and the week purchase.
        /// </summary>
        private static void OnBuyWeekClick(object[] objects)
        {
            if (isConfirmToBuyShowed)
            {
                UpgradeBonusHelper.BuyUpgradeBonusForOneWeek(currentUpgradeBonus);
                isConfirmToBuyShowed = !isConfirmToBuyShowed;
            }
            else
            {
                int price = UpgradeBonusHelper.GetPriceInGoldForUpgradeBonusForOneWeek(currentUpgradeBonus);
                if (Profile.Pilot.Gold >= price)
                {
                    isConfirmToBuyShowed = !isConfirmToBuyShowed;
                    AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation), string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.DoYouReallyWantToBuyFor), UpgradeBonusHelper.GetNameForUpgradeBonus(currentUpgradeBonus), MoneyHelper.GetFormattedMoneyString(price, false)), true, OnBuyWeekClick, objects, OnBuyRefuse, null, false, 0f, true, false, false);
                }
                else
                {
                    GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, price });
                }
            }
        }

        private static void OnHangarClick(object[] objects)
        {
            // Pops the last dialog before opening the helicopter dialog, as the shop jump does;
            // Back does not pop.
            DialogsHelper.PopLastDialog();
            GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Helicopter, 0.0f);
        }

        private static void OnIconClick(object[] objects)
        {
            // objects[0] is the bonus that DrawIcons packed into the icon's argument array.
            currentUpgradeBonus = (UpgradeBonus)objects[0];
        }

        private static void OnShopClick(object[] objects)
        {
            DialogsHelper.PopLastDialog();
            GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Shop, 0.0f);
        }
    }
}
