/*
 * Drives the game's start through PlayRun processes and checks the printed screens. Each test
 * builds one PlayRun whose folder and prefs file outlive every Run, so a first Run that creates a
 * pilot lets later Runs boot straight into the menu with that pilot. Screens are picked out either
 * with PlayRun.LastScreen or by splitting the output on the screen marker. Labels are matched by
 * their text at the end of a line. A PLATFORM setting stays in Settings for every later Run until
 * it is removed.
 */
using System.IO;
using Assets.Scripts.World.Players.PilotData;
using Xunit;

namespace Game.Tests
{
    /// <summary>The start (play): boot, pilots, the kept profile, the main menu's navigation, unsupported devices.</summary>
    [Collection("Game")]
    public class StartTests
    {
        /// <summary>A first start: a pilot named Ace who buys the first helicopter of the shop.</summary>
        public static readonly string[] NewPilotWithHelicopter =
            {
                "wait 100", "type Ace", "click Create", "wait 30", "click BUY", "click Yes", "wait 30", "click No", "wait 10"
            };

        [Fact]
        public void PcBootShowsTheSplashForThreeSecondsThenTheMainMenu()
        {
            using (var play = new PlayRun())
            {
                // Sets up the kept pilot; its output is ignored, and the next Run boots from the
                // prefs file it leaves.
                play.Run(NewPilotWithHelicopter);

                var output = play.Run("wait 85", "screen", "wait 10", "screen");

                // Everything up to the first end marker is the screen taken after 85 waits, which
                // must still be the splash; the last screen, 10 waits later, must be the menu.
                var splash = output.Substring(0, output.IndexOf("--- end"));
                Assert.Contains("guitexture", splash);
                Assert.DoesNotContain("PROFILE", splash);
                var menu = PlayRun.LastScreen(output);
                foreach (var button in new[] {"PROFILE", "HANGAR", "MISSIONS", "MULTIPLAYER", "OPTIONS", "QUIT"})
                {
                    // Matching through the line end keeps a button name from matching inside a
                    // longer label.
                    Assert.Contains("] " + button + "\n", menu);
                }
                Assert.Contains("] Ace\n", menu);
                // These values come from the pilot made in the first Run, so they show the menu
                // reads the kept profile.
                Assert.Contains("] 5,000\n", menu);
                Assert.Contains("] 0h 20m\n", menu);
                Assert.DoesNotContain("guitexture", menu);
            }
        }

        [Fact]
        public void FirstStartAsksForAPilotRefusesAnEmptyNameAndLeadsToTheShop()
        {
            using (var play = new PlayRun())
            {
                play.Settings["PLATFORM"] = "IPhonePlayer";
                var cancelled = play.Run("wait 100", "click Enter pilot", "type Ace", "key Escape", "wait 30", "screen");
                // Settings are reused by every later Run, so the platform must be removed for the
                // second run to use the default one.
                play.Settings.Remove("PLATFORM");
                // The cancelled run made no pilot, so this run still boots into the create dialog.
                var output = play.Run("wait 100", "screen", "click Create", "screen", "click Ok", "type Ace", "click Create", "wait 30", "screen");

                // Element 0 is whatever was printed before the first screen, so screens[1] is the
                // dialog, screens[2] follows Create with an empty name, and screens[3] follows Ok,
                // typing and Create.
                var screens = output.Split(new[] {"--- screen"}, System.StringSplitOptions.None);
                Assert.Contains("CREATE NEW PILOT", screens[1]);
                Assert.Contains("Name cannot to be empty.", screens[2]);
                Assert.Contains("] SHOP\n", screens[3]);
                Assert.Contains("] Ace\n", screens[3]);
                // The on-screen keyboard's cancel keeps the dialog and creates no pilot.
                Assert.Contains("CREATE NEW PILOT", PlayRun.LastScreen(cancelled));
            }
        }

        [Fact]
        public void PilotsAreSwitchedWithTheArrowsAndDeletedThroughTheConfirm()
        {
            using (var play = new PlayRun())
            {
                play.Run(NewPilotWithHelicopter);
                // After its creation Bee is the current pilot, so PROFILE shows Bee first; the
                // left arrow moves to Ace, Delete asks about Ace, and Yes leaves only Bee.
                var output = play.Run(
                    "wait 100", "click PROFILE", "wait 30", "click CREATE NEW PILOT", "wait 5", "type Bee", "click Create", "wait 30",
                    "click BUY", "click Yes", "wait 30", "click No", "wait 10", "click PROFILE", "wait 30", "screen",
                    "click MenuLeftArrow", "wait 5", "screen", "click Delete", "screen", "click Yes", "wait 10", "screen");

                var screens = output.Split(new[] {"--- screen"}, System.StringSplitOptions.None);
                Assert.Contains("] Bee\n", screens[1]);
                Assert.Contains("] Ace\n", screens[2]);
                Assert.Contains("Ace", screens[3]);
                Assert.Contains("] Yes\n", screens[3]);
                Assert.DoesNotContain("] Ace\n", screens[4]);
                Assert.Contains("] Bee\n", screens[4]);
            }
        }

        [Fact]
        public void TheProfileIsKeptAcrossStarts()
        {
            using (var play = new PlayRun())
            {
                play.Run(NewPilotWithHelicopter);

                var output = play.Run("wait 100", "screen");
                // The next run is expected to show the changed display name, so the edit must
                // reach the profile that is kept between runs.
                MenuTests.ChangePilot(play, delegate(PilotData pilot) { pilot.DisplayedName = "Ace of Spades"; });
                var displayed = play.Run("wait 100", "screen");

                Assert.Contains("] Ace\n", PlayRun.LastScreen(output));
                Assert.Contains("] 5,000\n", PlayRun.LastScreen(output));
                // The prefs file is expected to hold a tab-separated profile entry of type string.
                Assert.Contains("profile\tstring\t", File.ReadAllText(play.PrefsFile));
                Assert.Contains("] Ace of Spades\n", PlayRun.LastScreen(displayed));
            }
        }

        [Fact]
        public void NavigationButtonsOpenTheirScreensEscapeComesBackAndExitQuits()
        {
            using (var play = new PlayRun())
            {
                play.Run(NewPilotWithHelicopter);

                var output = play.Run(
                    "wait 100", "click HANGAR", "wait 30", "screen", "key Escape", "wait 30", "screen",
                    "click OPTIONS", "wait 30", "screen", "key Escape", "wait 30", "click QUIT", "wait 5", "screen", "click Yes", "wait 5", "screen");

                var screens = output.Split(new[] {"--- screen"}, System.StringSplitOptions.None);
                Assert.Contains("] HANGAR\n", screens[1]);
                // Escape from the hangar must lead back to the main menu, recognised by its
                // MISSIONS button.
                Assert.Contains("] MISSIONS\n", screens[2]);
                Assert.Contains("] SETTINGS\n", screens[3]);
                Assert.Contains("Do you want to exit?", screens[4]);
                // Five elements mean four screens: the screen asked for after Yes never printed,
                // because the run ended on quitting.
                Assert.Equal(5, screens.Length);
                // screens[4] runs to the end of the output, so it also holds what was printed
                // after the fourth screen.
                Assert.Contains("Application.Quit", screens[4]);
            }
        }

        [Fact]
        public void AnUnsupportedDeviceBootsToItsScreenWhoseButtonQuits()
        {
            using (var play = new PlayRun())
            {
                play.Settings["PLATFORM"] = "XBOX360";

                var output = play.Run("wait 30", "screen", "click Quit", "screen");

                Assert.Contains("your device can't handle the load", PlayRun.LastScreen(output));
                Assert.Contains("Application.Quit", output);
                Assert.DoesNotContain("Exception", output);
                // Only the text after the first screen is searched, so the first screen's own
                // header is not counted.
                Assert.DoesNotContain("--- screen, frame 3", output.Substring(output.IndexOf("--- end")));
            }
        }
    }
}
