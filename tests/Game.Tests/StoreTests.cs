/*
 * Boots the game once inside the test process as an iOS player, then tests its purchase screen,
 * StoreKit purchases, the jailbreak check and the profile's sign-in button against that one
 * running game. IosGame starts a game-server run and points the game at it and at a fresh prefs
 * file through this process's environment variables. It then clicks through to the main menu and
 * waits for the product list. xunit hands that fixture to StoreTests, whose tests share the game's
 * state, so each opens its screen from the main menu and returns to it. AndroidStoreTests instead
 * starts play as its own process through PlayRun and checks what it printed.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game booted once in this process on iOS, as play boots it: pilot Ace owns the first
    /// helicopter (5,000 silver left) and the main menu shows; the store's products have loaded.
    /// </summary>
    public sealed class IosGame : IDisposable
    {
        /// <summary>
        /// The prefs path is unique to this fixture, so the in-process game starts without an
        /// earlier saved pilot; Dispose deletes the file.
        /// </summary>
        private readonly string prefs = Path.Combine(Path.GetTempPath(), "store-" + Guid.NewGuid().ToString("N") + ".txt");

        /// <summary>
        /// Used here for its Settings dictionary. The constructor reads its GAME_WEB_SERVER entry,
        /// which GameServerRun has to fill, or the dictionary indexer throws.
        /// </summary>
        private readonly PlayRun settings = new PlayRun();

        private readonly WebServerTests.GameServerRun server;

        /// <summary>With the server stand-in answering the game's ping, which the purchase screen and the product list wait for.</summary>
        public IosGame()
        {
            // The server run must be created first, because the next line copies the value it left
            // in the settings into this process's environment.
            server = new WebServerTests.GameServerRun(settings);
            Environment.SetEnvironmentVariable("GAME_WEB_SERVER", settings.Settings["GAME_WEB_SERVER"]);
            // The game runs in this process, so its settings go into this process's environment
            // rather than a child's. They stay set for every later test in the process until
            // Dispose clears them.
            Environment.SetEnvironmentVariable("PLATFORM", "IPhonePlayer");
            Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs);
            Play.Scenes.Start();
            // These are the same steps play runs in AndroidStoreTests: enter the name Ace, then
            // BUY, Yes and No. Frames run between them so each screen can appear before the next
            // click.
            Host.RunFrames(100);
            Actions.Click("Enter");
            Actions.Type("Ace");
            Actions.Key(KeyCode.Return);
            Host.RunFrames(30);
            Actions.Click("BUY");
            Actions.Click("Yes");
            Host.RunFrames(30);
            Actions.Click("No");
            // Polls at most 1000 rounds of 5 frames plus 20 ms, which is about 20 seconds of
            // sleep, and stops as soon as products arrive. If they never do, the fixture still
            // builds and the product count assertion is what fails.
            for (int i = 0; i < 1000 && StoreKitManager.StoreKitProducts.Count == 0; i++)
            {
                Host.RunFrames(5);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Clears the three variables so that later tests in the process don't boot with the iOS
        /// platform or read this prefs path.
        /// </summary>
        public void Dispose()
        {
            server.Dispose();
            settings.Dispose();
            Environment.SetEnvironmentVariable("GAME_WEB_SERVER", null);
            Environment.SetEnvironmentVariable("PLATFORM", null);
            Environment.SetEnvironmentVariable("PLAYER_PREFS", null);
            File.Delete(prefs);
        }
    }

    /// <summary>The purchase screen, the store, billing, offer wall and sign-in on iOS, each from the main menu back to it.</summary>
    [Collection("Game")]
    public class StoreTests : IClassFixture<IosGame>
    {
        [Fact]
        public void TheMoneyButtonOpensThePurchaseScreenListingGoldAndSilverWithPrices()
        {
            var screen = OpenPurchaseScreen();

            // Screen labels show as lines of the form "] text\n". Matching both ends checks the
            // whole label, not part of a longer one.
            Assert.Contains("] SHOP\n", screen);
            Assert.Contains("] Buy 100 gold\n", screen);
            Assert.Contains("] 0.99 USD\n", screen);
            Assert.Contains("] Buy 10,000 gold\n", screen);
            Assert.Contains("] 99.99 USD\n", screen);
            Assert.Contains("] Buy 1,000,000 silver\n", screen);
            // Counts the products StoreKitManager holds after the fixture's wait, which is
            // separate from what the screen lists.
            Assert.Equal(14, StoreKitManager.StoreKitProducts.Count);
            // The fixture is shared and xunit chooses the test order, so each test ends back at
            // the main menu, where the next one expects to start.
            Back();
        }

        [Fact]
        public void AnUnpaidPurchaseShowsTheWaitThenClearsItAndLeavesTheMoney()
        {
            // The test expects purchases to go unpaid, so the purchase ends cancelled and gold and
            // silver (Money) must still equal these saved values.
            int gold = Profile.Pilot.Gold, money = Profile.Pilot.Money;
            OpenPurchaseScreen();

            var log = Logged(delegate { Actions.Click("Buy 500 gold"); });
            Assert.Contains("] ...\n", Screenshot.Text());
            // The two captures are joined so the asserts below see what was logged on the click
            // and during the 40 frames after it.
            log += Logged(delegate { Host.RunFrames(40); });

            Assert.DoesNotContain("] ...\n", Screenshot.Text());
            Assert.Contains("LogEvent: Buying500\n", log);
            Assert.Contains("LogEvent: BuyingAnyMoney\n", log);
            Assert.Contains("purchaseCancelled: ", log);
            Assert.Equal(gold, Profile.Pilot.Gold);
            Assert.Equal(money, Profile.Pilot.Money);
            Back();
        }

        [Fact]
        public void APaidPurchaseAddsThatProductsGoldAndAnIdNotInTheListAddsNothing()
        {
            int gold = Profile.Pilot.Gold, money = Profile.Pilot.Money;
            // This direct call uses a product id outside the loaded list, so even with payment on,
            // gold must be unchanged after 40 frames.
            StoreKitBinding.PaysPurchases = true;
            StoreKitBinding.PurchaseProduct("com.example.gold1buy", 1);
            Host.RunFrames(40);
            Assert.Equal(gold, Profile.Pilot.Gold);

            OpenPurchaseScreen();
            // Set again so this purchase is paid whatever the first call did with the flag.
            StoreKitBinding.PaysPurchases = true;
            Actions.Click("Buy 500 gold");
            Host.RunFrames(40);

            // Buying "Buy 500 gold" adds exactly 500 gold and leaves silver as it was.
            Assert.Equal(gold + 500, Profile.Pilot.Gold);
            Assert.Equal(money, Profile.Pilot.Money);
            // A paid purchase leaves the purchase screen by itself, and the main menu's MISSIONS
            // label shows, so this test has no Back.
            Assert.Contains("] MISSIONS\n", Screenshot.Text());
        }

        [Fact]
        public void OnAJailbrokenDeviceAPaidPurchaseFailsAndImprobableMoneyIsReset()
        {
            int gold = Profile.Pilot.Gold;
            try
            {
                // The game reads the variable while it runs, so setting it after boot is enough to
                // make a paid purchase fail with the cracker message.
                Environment.SetEnvironmentVariable("JAILBROKEN", "1");
                OpenPurchaseScreen();
                StoreKitBinding.PaysPurchases = true;
                var log = Logged(delegate
                    {
                        Actions.Click("Buy 100 gold");
                        Host.RunFrames(40);
                    });
                Assert.Contains("purchaseFailed: IAP Cracker detected!", log);
                Assert.Equal(gold, Profile.Pilot.Gold);
                Back();

                Environment.SetEnvironmentVariable("JAILBROKEN", null);
                // The flag is off while gold is set to 20,000 and silver to 60,000,000, then
                // turned on again. One frame with it on resets both to 1, and the screen stops
                // showing 60,000,000.
                Profile.Pilot.Gold = 20000;
                Profile.Pilot.Money = 60000000;
                Environment.SetEnvironmentVariable("JAILBROKEN", "1");
                Host.Frame();
                Assert.Contains("] 1\n", Screenshot.Text());
                Assert.DoesNotContain("60,000,000", Screenshot.Text());
                Assert.Equal(1, Profile.Pilot.Gold);
                Assert.Equal(1, Profile.Pilot.Money);
            }
            finally
            {
                // Done in the finally block so a failed assert doesn't leave later tests running
                // in a jailbroken game that pays purchases.
                Environment.SetEnvironmentVariable("JAILBROKEN", null);
                StoreKitBinding.PaysPurchases = false;
            }
            // Restores the 5,000 silver the fixture started with; gold stays at 1 after the reset.
            Profile.Pilot.Money = 5000;
        }

        [Fact]
        public void TheFacebookButtonFindsNoLoginAndTapPointsAddGold()
        {
            int gold = Profile.Pilot.Gold;
            // The sign-in button is on the profile screen, which needs 30 frames to appear.
            Actions.Click("PROFILE");
            Host.RunFrames(30);

            // Only the log shows the login call. The screen still shows the Login Facebook button
            // afterwards.
            var log = Logged(delegate { Actions.Click("Login Facebook"); });
            Assert.Contains("FacebookBinding.login", log);
            Assert.Contains("] Login Facebook\n", Screenshot.Text());

            // Tap points arrive as gold, one for one: 25 points add 25 gold.
            TapjoyManager.ReceiveTapPoints(25);
            Assert.Equal(gold + 25, Profile.Pilot.Gold);
            Back();
        }

        private static string OpenPurchaseScreen()
        {
            // MenuSilverBig is the main menu's money button. The 30 frames let the purchase screen
            // draw before its text is taken.
            Actions.Click("MenuSilverBig");
            Host.RunFrames(30);
            return Screenshot.Text();
        }

        private static void Back()
        {
            Actions.Click("BACK");
            Host.RunFrames(30);
        }

        /// <summary>What the game logs while the action runs.</summary>
        private static string Logged(Action action)
        {
            // Console.Out is process-wide, so swapping it captures what the game writes while the
            // action runs. The finally puts it back even if the action throws, and the text is
            // read after that.
            var console = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return writer.ToString();
        }
    }

    /// <summary>The same start on Android, in play.</summary>
    public class AndroidStoreTests
    {
        /// <summary>Billing says it is supported, and the purchase screen needs no internet to open (the product list does).</summary>
        [Fact]
        public void TheMoneyButtonOpensThePurchaseScreenWithBillingSupported()
        {
            // Runs play as its own process with PLATFORM set only for that child, so it shares no
            // statics with the in-process iOS game.
            using (var play = new PlayRun())
            {
                play.Settings["PLATFORM"] = "Android";

                // These are the fixture's start steps as play actions, followed by the money
                // button and a "screen" line so the purchase screen is printed for LastScreen.
                var output = play.Run(
                    "wait 100", "click Enter", "type Ace", "key Return", "wait 30", "click BUY", "click Yes", "wait 30", "click No", "wait 10",
                    "click MenuSilverBig", "wait 30", "screen");

                // Billing support shows in the log, and the purchase screen opens without the
                // internet message.
                Assert.Contains("billingSupportedEvent: True", output);
                Assert.Contains("] SHOP\n", PlayRun.LastScreen(output));
                Assert.DoesNotContain("connected to the internet", output);
            }
        }
    }
}
