/*
 * Each test starts the game through PlayRun with a script of actions ("wait", "click", "type",
 * "screen") and checks the text dumps of the screens it prints, split apart by Screens. Between
 * two starts, ChangePilot edits the kept profile with the game's own deserialize and serialize
 * code, so the next start loads gold, rank, fuel or wear that a new pilot lacks. Pilot and
 * ProfileNode read what a run wrote. ProfileNode first has to make PlayerPrefs and its helper drop
 * what they cached. FreshProfile also clears the static Profile fields, so code called in this
 * process works on the kept profile and not on an earlier copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Utils;
using Assets.Scripts.World.Players.PilotData;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The menu's jobs from the start (play): shop, hangar, boosts, settings, language, instructions,
    /// fuel, daily bonus and the exchange. Where a job needs gold, rank or wear a new pilot lacks, the
    /// kept profile is changed between two starts through the game's own profile code.
    /// </summary>
    [Collection("Game")]
    public class MenuTests
    {
        [Fact]
        public void ShopSellsForSilverAndGoldRefusesShortMoneyAndLocksHigherRanks()
        {
            using (var play = new PlayRun())
            {
                // The first start creates the pilot and buys the first helicopter. Its output is
                // not needed, but what it saves to the run's prefs is what every later start in
                // this test loads.
                play.Run(StartTests.NewPilotWithHelicopter);
                // Screens(output)[1] is the shop's first dump, [2] the refusal after the drop-up
                // button, and [3] the dump after Ok and the AS 332 icon.
                var output = play.Run(
                    "wait 100", "click HANGAR", "wait 30", "click Shop", "wait 30", "screen", "click MenuDropUpButtonCenter", "wait 3", "screen",
                    "click Ok", "click MenuHelicopterAs332", "wait 3", "screen");
                // Gold of 30 covers the 28-gold price, which leaves the 2 that the last dump must
                // show. The experience lifts the pilot past the rank lock that screens[3] shows.
                ChangePilot(play, delegate(PilotData pilot) { pilot.Experience = 35000; pilot.Gold = 30; });
                var bought = play.Run(
                    "wait 100", "click HANGAR", "wait 30", "click Shop", "wait 30", "click MenuHelicopterAs332", "wait 3", "click BUY",
                    "wait 3", "screen", "click Yes", "wait 30", "screen");

                var screens = Screens(output);
                Assert.Contains("] UH-1 Iroquous\n", screens[1]);
                Assert.DoesNotContain("] BUY\n", screens[1]);
                Assert.Contains("Not enough Silver. It costs 99000 Silver", screens[2]);
                Assert.Contains("] Second Lt.\n", screens[3]);
                Assert.Contains("MenuBigLock", screens[3]);
                Assert.DoesNotContain("] BUY\n", screens[3]);
                Assert.Contains("Buy As332 for 28 gold?", bought);
                Assert.Contains("] 2\n", PlayRun.LastScreen(bought));
                // The order is that of the purchases: the MD500 from the first start, then the AS
                // 332 bought here.
                var models = Pilot(play).BoughtHelicopters.Select(h => h.HelicopterModelType);
                Assert.Equal(new[] {HelicopterModelType.Md500, HelicopterModelType.As332}, models);
            }
        }

        [Fact]
        public void HangarSwitchesUpgradesRepairsSellsAndBuysSkins()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                ChangePilot(play, delegate(PilotData pilot)
                    {
                        pilot.Money = 1000000;
                        pilot.Gold = 100;
                        // The 10 set here is what the repair below prices at 9,500, which is 10%
                        // of the MD500's 95,000.
                        pilot.Helicopter.DecreaseWearByPercentage(10);
                        // The 0.8f condition is shown as 80.0%, and it sets the sale price: 28
                        // gold × 0.8 = 22.4, shown as 22.
                        pilot.BoughtHelicopters.Add(new HelicopterData(HelicopterModelType.As332, new List<UpgradeData>(), false, 0.8f));
                    });
                var actions = new List<string> {"wait 100", "click HANGAR", "wait 30"};
                // The list holds seven purchases, each followed by a dump. Control appears three
                // times, so the third Control is the seventh dump and costs gold, not silver.
                foreach (var icon in new[] {"Control", "Armor", "Gun", "Rocket", "AutoLock", "Control", "Control"})
                {
                    actions.AddRange(new[] {"click MenuUpgrade" + icon, "wait 3", "screen", "click BUY", "wait 3"});
                }
                actions.AddRange(new[]
                    {
                        "screen", "click Repair", "click Yes", "wait 3", "screen", "click SKIN", "wait 3", "click MenuSkinCamouflage",
                        "wait 3", "click MenuSkinCamouflage", "wait 3", "screen", "click BUY", "wait 3", "screen", "click MenuRightArrow", "wait 5", "screen", "click Sell",
                        "wait 3", "screen", "click Yes", "wait 3", "screen"
                    });
                var output = play.Run(actions.ToArray());

                // MD500 (95,000): Control 15,200 + 20,000 + 4 gold, Armor 10,400, Gun 4,800, Rocket 7,600, AutoLock 10,400;
                // repair of 10% wear 9,500; camouflage 5 gold; the AS 332 (28 gold) sold at 80% condition for 22 gold.
                var screens = Screens(output).Skip(7).ToArray();
                // Skip(7) drops the text before the first dump and the first six upgrade dumps, so
                // screens[0] is the price before the third Control. Then [1] follows the upgrades:
                // 1,000,000 − 68,400 = 931,600 silver and 100 − 4 = 96 gold. [2] is 931,600 −
                // 9,500 after the repair, and [4] is 96 − 5 = 91 after the skin. [7] is 91 + 22 =
                // 113 after the sale.
                Assert.Contains("] 4\n", screens[0]);
                Assert.Contains("] 931,600\n", screens[1]);
                Assert.Contains("] 96\n", screens[1]);
                Assert.Contains("] 922,100\n", screens[2]);
                Assert.Contains("] 91\n", screens[4]);
                Assert.Contains("] AS 332 Super Puma\n", screens[5]);
                Assert.Contains("] 80.0%\n", screens[5]);
                Assert.Contains("Sell AS 332 Super Puma for 22 gold?", screens[6]);
                Assert.Contains("] 113\n", screens[7]);
                Assert.Contains(Skin.Md500Camouflage, Pilot(play).Helicopter.Skins);
            }
        }

        [Fact]
        public void BoostsGiveTheFreeHourOnceThenSellDaysWeeksAndMonthsForGold()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // The dumps are: [1] the boosts list with the free Hour offered, [2] after taking
                // it, and [3] after Day, which the new pilot's gold cannot pay for.
                var free = play.Run("wait 100", "click HANGAR", "wait 30", "click Boosts", "wait 30", "screen", "click Hour", "wait 3", "screen", "click Day", "wait 3", "screen");
                ChangePilot(play, delegate(PilotData pilot) { pilot.Gold = 200; });
                var bought = play.Run(
                    "wait 100", "click HANGAR", "wait 30", "click Boosts", "wait 30", "click Day", "wait 3", "screen", "click Yes", "wait 3",
                    "click Week", "wait 3", "click Yes", "wait 3", "click Month", "wait 3", "click Yes", "wait 3", "screen");

                var screens = Screens(free);
                Assert.Contains("] Hour\n", screens[1]);
                // Splitting on the text and subtracting one counts its occurrences: five slots
                // with no boost.
                Assert.Equal(5, screens[1].Split(new[] {"] Not installed\n"}, StringSplitOptions.None).Length - 1);
                Assert.Contains("] 0h 59m\n", screens[2]);
                Assert.DoesNotContain("] Hour\n", screens[2]);
                Assert.Contains("Not enough Gold. It costs 5 Gold", screens[3]);
                // 200 - 5 - 30 - 100 gold; the free hour plus 1 + 7 + 31 days.
                Assert.Contains("] 65\n", PlayRun.LastScreen(bought));
                // The 39 days stack on the free hour, which has already run down to 59 minutes.
                Assert.Contains("] 39d 00h 59m\n", PlayRun.LastScreen(bought));
            }
        }

        [Fact]
        public void SettingsAreKeptAcrossStartsAndDefaultsRestoresThem()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // Sliders (left, top, 128 wide): chat 493,160; sensitivities 140,255 and 493,255; hit effects
                // 493,350; volume 140,520 and music 493,520.
                play.Run("wait 100", "click OPTIONS", "wait 30", "click 494 190", "click 204 285", "click 525 285", "click 494 380", "click 172 530", "click 589 530", "wait 3");
                // This reads the settings that the previous run saved, before the next start can
                // change them.
                var data = PlayerProfileHelper.DeserializeProfileData(ProfileNode(play));
                var output = play.Run("wait 100", "click OPTIONS", "wait 30", "screen", "click Defaults", "wait 3", "screen");

                Assert.Equal("1", data["hc"]);
                Assert.Equal("4.5", data["ahs"]);
                Assert.Equal("2.7", data["avs"]);
                Assert.Equal("0", data["he"]);
                Assert.Equal("0.25", data["sound"]);
                Assert.Equal("0.75", data["mus"]);
                var screens = Screens(output);
                var kept = new[] {"493,160 128x64] 0", "140,255 128x64] 4.5", "493,255 128x64] 2.7", "493,350 128x64] 0", "140,520 128x64] 0.25", "493,520 128x64] 0.75"};
                var defaults = new[] {"493,160 128x64] 1", "140,255 128x64] 3.5", "493,255 128x64] 2.5", "493,350 128x64] 1", "140,520 128x64] 0.5", "493,520 128x64] 0.5"};
                for (int i = 0; i < kept.Length; i++)
                {
                    Assert.Contains("slider [" + kept[i] + "\n", screens[1]);
                    Assert.Contains("slider [" + defaults[i] + "\n", screens[2]);
                }
                // The Defaults click is saved as well: the music value goes back from 0.75 to 0.5.
                Assert.Equal("0.5", PlayerProfileHelper.DeserializeProfileData(ProfileNode(play))["mus"]);
            }
        }

        [Fact]
        public void LanguageChosenInSettingsRedrawsTheMenuAndIsKept()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // The first click picks the language in the options, and the second leaves the
                // options. The run after it checks that the choice is kept for a new start.
                var output = play.Run("wait 100", "click OPTIONS", "wait 30", "click 204 190", "wait 3", "screen", "click 60 30", "wait 30", "screen");
                var restarted = play.Run("wait 100", "screen");

                var screens = Screens(output);
                Assert.Contains("] EINSTELLUNGEN\n", screens[1]);
                Assert.Contains("] MISSIONEN\n", screens[2]);
                Assert.Contains("] BEENDEN\n", PlayRun.LastScreen(restarted));
            }
        }

        [Fact]
        public void InstructionsDrawTheirTabsAndTheLinkButtonsOpenTheirPages()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                var output = play.Run(
                    "wait 100", "click OPTIONS", "wait 30", "click Info", "wait 30", "screen", "click About", "wait 5", "screen", "click Credits",
                    "wait 5", "screen", "click MenuButtonSite", "click MenuButtonFacebook");
                // The FAQ button is on the big notice, here the one a level load gives when memory is short.
                play.Settings["FREE_MEMORY"] = "10";
                // FREE_MEMORY was set just before this run, so loading the level gives the
                // low-memory notice that carries the FAQ button.
                var notice = play.Run("wait 100", "click MISSIONS", "wait 30", "click PLAY", "wait 60", "screen", "click MenuButtonFaq");

                var screens = Screens(output);
                Assert.Contains("] INSTRUCTIONS\n", screens[1]);
                Assert.Contains("] ABOUT\n", screens[2]);
                Assert.Contains("After a series of revolutions", screens[2]);
                Assert.Contains("] CREDITS\n", screens[3]);
                Assert.Contains("Developed by", screens[3]);
                // Opening a page only prints a line to the output. The asserts check the address
                // that each button passes to it.
                Assert.Contains("Application.OpenURL: http://helicopter-game.example/en/support/ask_question/\n", output);
                Assert.Contains("Application.OpenURL: http://www.facebook.com/groups/helicoptergame/\n", output);
                Assert.Contains("Application.OpenURL: http://helicopter-game.example/en/support/faq/\n", notice);
            }
        }

        [Fact]
        public void FuelRefillsByTheClockAndTheTankIsRefuelledAndEnlargedForGold()
        {
            using (var play = new PlayRun())
            {
                // The fuel case below works through the numbers: 3660 s of clock against a 1200 s
                // tank that fills in 7200 s gives 3660 × 1200 / 7200 = 610 s, about 10 minutes.
                play.Run(StartTests.NewPilotWithHelicopter);
                ChangePilot(play, delegate(PilotData pilot)
                    {
                        pilot.Gold = 1000;
                        pilot.FuelLevel = 0;
                        pilot.LastFuelUpdateTime = DateTime.UtcNow.AddSeconds(-3660);
                    });
                var output = play.Run(
                    "wait 100", "screen", "click Fuel left", "wait 3", "click Refuel", "wait 3", "screen", "click Yes", "wait 3", "screen",
                    "click Fuel left", "wait 3", "click Upgrade", "wait 3", "screen", "click Yes", "wait 3", "screen");

                // A full tank (1200 s) refills in 7200 s: 3660 s gave about 610 s; refuelling the rest
                // costs ceil(590 * 150 / 3600) = 25 gold, and 1200 s more tank 400 gold.
                var screens = Screens(output);
                // screens[1] is the main menu before any purchase; [2] and [3] are the refuel
                // prompt and its result; [4] and [5] are the tank prompt and its result.
                Assert.Contains("] 0h 10m\n", screens[1]);
                Assert.Contains("Do you want to refuel for 25?", screens[2]);
                Assert.Contains("] 975\n", screens[3]);
                // After the 25-gold refuel, the 1000 gold drops to 975 and the tank is full at
                // 1200 s, which is 20 minutes.
                Assert.Contains("] 0h 20m\n", screens[3]);
                Assert.Contains("Do you want to extend fuel tank for 20 minutes for 400?", screens[4]);
                Assert.Contains("] 575\n", screens[5]);
                Assert.Contains("] 0h 40m\n", screens[5]);
                // The 400-gold upgrade (975 − 400 = 575) doubles the tank from 1200 s to 2400 s.
                Assert.Equal(2400, Pilot(play).MaxFuelLevel);

                // A 100 s tank: 20 s of clock fill 0.28 s of it, rounded to none; the 20 s still count.
                ChangePilot(play, delegate(PilotData pilot)
                    {
                        pilot.MaxFuelLevel = 100;
                        pilot.FuelLevel = 0;
                        pilot.LastFuelUpdateTime = DateTime.UtcNow.AddSeconds(-20);
                    });
                // The stamp is read from the kept profile before the run. An equal stamp
                // afterwards shows that the run did not move it forward, so those 20 s still count
                // toward the next refill.
                var stamp = Pilot(play).LastFuelUpdateTime;
                play.Run("wait 100");
                Assert.Equal(stamp, Pilot(play).LastFuelUpdateTime);
            }
        }

        [Fact]
        public void DailyBonusWaitsForAFlightOnTheNextDayAndThenPaysGoldOnTheFourth()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // The bonus uses the local date (DateTime.Now), while the fuel case above uses
                // UtcNow.
                var yesterday = DateTime.Now.AddDays(-1);
                ChangePilot(play, delegate(PilotData pilot) { pilot.LastApplicationStartedTime = yesterday; pilot.BonusesCount = 3; });
                var unflown = play.Run("wait 100", "screen");
                // The pilot is read here, before the in-process steps below, so kept records the
                // state after a next-day start without a flight.
                var kept = Pilot(play);

                // What a flight of a minute adds, then what the menu runs when a level ends.
                FreshProfile(play);
                Profile.Pilot.AddFlightSeconds(61);
                GuiMenuManager.CheckBonusesForDays();
                // Saving writes the bonus to the prefs file, which the next start reads.
                PlayerPrefs.Save();
                var paid = play.Run("wait 100", "screen");

                Assert.DoesNotContain("Daily Bonus", unflown);
                Assert.Equal(3, kept.BonusesCount);
                Assert.Equal(yesterday.Date, kept.LastApplicationStartedTime.Date);
                // Day 4 pays gold: round(1.1 ^ (rank + 1) * 70000 * (0.9 to 1.1) * (1 - 1.1 ^ -4) - 2000) / 10000.
                Assert.Equal(4, Profile.Pilot.BonusesCount);
                // The gold comes from a random factor (0.9 to 1.1), so only a range holds. The new
                // pilot started with no gold here, so all of it is the bonus.
                Assert.InRange(Profile.Pilot.Gold, 1, 2);
                Assert.Equal(DateTime.Now.Date, Profile.Pilot.LastApplicationStartedTime.Date);
                Assert.Contains("] " + Profile.Pilot.Gold + "\n", PlayRun.LastScreen(paid));
            }
        }

        [Fact]
        public void PurchaseScreenReachedFromTheGoldPromptExchangesSilverForGold()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // The pilot has no gold, so Day leads to the gold prompt, and its Ok opens the
                // purchase screen.
                ChangePilot(play, delegate(PilotData pilot) { pilot.Money = 1000000; });
                // The exchange slider (200,287, 128 wide) runs from 10,000 to the silver held, in steps of 10,000.
                var output = play.Run(
                    "wait 100", "click HANGAR", "wait 30", "click Boosts", "wait 30", "click Day", "wait 3", "click Ok", "wait 30", "screen",
                    "click 264 300", "wait 3", "click Confirm", "wait 3", "screen", "click Yes", "wait 3", "screen");

                var screens = Screens(output);
                Assert.Contains("] Exchange 10,000 silver for 1 gold?\n", screens[1]);
                Assert.Contains("] Exchange 500,000 silver for 50 gold?\n", screens[2]);
                Assert.Contains("] 500,000\n", screens[3]);
                Assert.Contains("] 50\n", screens[3]);
                Assert.Equal(50, Pilot(play).Gold);
            }
        }

        /// <summary>
        /// Index 0 is the text before the first dump, and index i is the i-th dump. The marker
        /// itself is removed.
        /// </summary>
        internal static string[] Screens(string output)
        {
            return output.Split(new[] {"--- screen"}, StringSplitOptions.None);
        }

        /// <summary>The pilot kept in the run's prefs, read through the game's own profile code.</summary>
        internal static PilotData Pilot(PlayRun play)
        {
            // The first pilot is the one that the first start created.
            return PilotData.Deserialize(ProfileNode(play))[0];
        }

        /// <summary>
        /// Returns the stored profile XML as it is in the run's prefs file at this moment.
        /// </summary>
        private static XmlNode ProfileNode(PlayRun play)
        {
            // PlayerPrefs keeps what it read until the setting names another file: it is pointed
            // away first, so that it reads what the last run wrote.
            Environment.SetEnvironmentVariable("PLAYER_PREFS", play.PrefsFile + ".none");
            // Any read makes PlayerPrefs load the file that the setting names. Reading the missing
            // ".none" file drops the cache, so the next read takes the file from disk.
            PlayerPrefs.HasKey("profile");
            Environment.SetEnvironmentVariable("PLAYER_PREFS", play.PrefsFile);
            // The helper keeps its own cache of values as well, so that cache must be cleared
            // before the read below.
            PlayerPrefsHelper.ClearCache();
            return PlayerProfileHelper.GetProfileXmlNode(PlayerPrefsHelper.GetString("profile", string.Empty, true));
        }

        /// <summary>
        /// Has the game's profile read the run's prefs afresh, as a new start does (in this process
        /// it keeps what it first loaded).
        /// </summary>
        internal static void FreshProfile(PlayRun play)
        {
            // ProfileNode is called only to refresh the PlayerPrefs caches, so the node it returns
            // is not used.
            ProfileNode(play);
            foreach (var name in new[] {"xml", "profileXmlNode", "pilots", "currentPilot", "profileData"})
            {
                // These are static fields of Profile, so they are set on null. If a name is not a
                // field there, GetField returns null and the call throws.
                typeof (Profile).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        /// <summary>
        /// Changes the pilot kept in the run's prefs through the game's own profile code, as the next
        /// start will read it (saving is held off meanwhile, as the game does for a batch of changes).
        /// </summary>
        internal static void ChangePilot(PlayRun play, Action<PilotData> change)
        {
            var node = ProfileNode(play);
            var pilots = PilotData.Deserialize(node);
            // The flag stays set only while the change runs, so the pilot's setters do not write
            // back part-way. It is reset before the profile is written once below.
            Profile.SynchronizeWithPlayerPrefsOnDemandOnly = true;
            change(pilots[0]);
            Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
            // The profile data and prices are taken from the same node, so that the rewrite keeps
            // settings and prices and changes only the pilots.
            var xml = PlayerProfileHelper.GenerateProfileXmlForStorringOnPlayerPrefs(
                pilots, PlayerProfileHelper.DeserializeProfileData(node), PlayerProfileHelper.DeserializePricesString(node));
            PlayerPrefsHelper.SetString("profile", xml, true);
            // Saving writes the file to disk, so the next start and ProfileNode both read the
            // changed pilot.
            PlayerPrefs.Save();
        }
    }
}
