/*
 * Covers the level map, the shop and the rewarded video, reached from the main menu. Each test
 * starts with the tutorial marked done so that Play leads to the map. Assertions match exact host
 * output lines, so widths such as "5.00" and the wording of messages like "no active Level4" must
 * stay as the host prints them.
 */
using Xunit;

namespace Tests
{
    public class LevelSelectTests
    {
        /// <summary>
        /// With TutorialComplete=1 in the prefs, PlayButton leads to the LevelSelect scene rather
        /// than the tutorial.
        /// </summary>
        const string Map = "click PlayButton\n";

        [Fact]
        public void MapShowsStarsHidesLaterLevelsAndSelectsByTap()
        {
            Session s = new Session("TutorialComplete=1", "heighestSuccesLevel=2", "LevelComplete1=3", "LevelComplete2=1");
            // With two levels won, level 3 is preselected. Level 1 was saved with 3 stars, so its
            // Star3 is active; level 2 was saved with 1 star, so its Star2 is inactive. Level 4,
            // past the next level, is hidden, so tapping it reports that no active Level4 exists.
            string output = s.Run(Map + "show\nshow Level1Star3\nshow Level2Star2\nshow Level1Line\nshow Level3Line\nshow Level4\nshow MainCamera\ntap Level4\ntap Level1\nshow");
            Assert.Contains("ad interstitial", output);
            Assert.Contains("text LevelText: Level 3", output);
            Assert.Contains("Level1Star3: active", output);
            Assert.Contains("Level2Star2: inactive", output);
            Assert.Contains("Level1Line: active", output);
            Assert.Contains("Level3Line: inactive", output);
            Assert.Contains("Level4: inactive", output);
            Assert.Contains("MainCamera: active, position (5.00, -1.50, -10.00)", output);
            Assert.Contains("no active Level4", output);
            Assert.Contains("sound click 0.35", output);
            // The cut ends just before the last StartButton line, so the line before it must be
            // the LevelText of the final dump, which shows the level tapped last.
            Assert.EndsWith("text LevelText: Level 1", output.Substring(0, output.LastIndexOf("\nbutton StartButton")));
        }

        [Fact]
        public void StartHomeRateAndTheEndOfTheGame()
        {
            Session s = new Session("TutorialComplete=1", "heighestSuccesLevel=30");
            // After 30 wins, level 31 is tapped; FinishGame is inactive before StartButton and
            // active after it.
            string output = s.Run(Map + "show FinishGame\nclick RateButton\ntap Level31\nclick StartButton\nshow FinishGame\nclick HomeButton\nshow");
            Assert.Contains("FinishGame: inactive", output);
            Assert.Contains("open market://details?id=com.example.taptapchicken", output);
            Assert.Contains("FinishGame: active", output);
            Assert.Contains("scene Main", output);
        }

        [Fact]
        public void DragPansAndTheWheelZoomsWithinLimits()
        {
            Session s = new Session("TutorialComplete=1");
            // A size of 7.00 after the drag shows that panning leaves the zoom alone. Scrolling 1
            // reaches 5.00, and scrolling -0.1 then -1 reaches 10.00.
            string output = s.Run(Map + "drag 1 0 -1 0\nshow MainCamera\nscroll 1\nshow MainCamera\nscroll -0.1\nscroll -1\nshow MainCamera");
            Assert.Contains("MainCamera: active, position (2.00, -1.50, -10.00), rotation 0.0, scale (1.00, 1.00, 1.00), size 7.00", output);
            Assert.Contains("size 5.00", output);
            Assert.Contains("size 10.00", output);
        }

        [Fact]
        public void ShopUnlocksBuysAndActivatesOnlyWhatIsAfforded()
        {
            Session s = new Session("TutorialComplete=1");
            // Starting from the first-boot 1500, unlocking hangar 1 and buying fighters ends at
            // exactly 0 cash with 3 of 5 fighters. The bomber unlock and any further fighter
            // purchase then cannot be clicked.
            string output = s.Run(Map + "click ShopButton\nclick Hangar1Button\nclick UnlockHangarButton\nclick BomberUnlock\nclick FighterBuy\nshow");
            Assert.Contains("BomberUnlock is not interactable", output);
            Assert.Contains("text Cash: 0", output);
            Assert.Contains("text FighterAmount: 3/5", output);
            Assert.Contains("text Hangar1Number: 3", output);
            Assert.Contains("button FighterBuy: not interactable", output);
            Assert.Contains("HangarState_1=1", s.Prefs());
            Assert.Contains("spaceMoney=0", s.Prefs());

            s = new Session("TutorialComplete=1", "spaceMoney=2500", "HangarState_2=1", "HangarFighers_2=2");
            // Unlocking and activating the bomber moves hangar 2 to state 2. The hangar's count
            // shows 1 and the button reads DOCKED.
            output = s.Run(Map + "click ShopButton\nclick Hangar2Button\nclick BomberUnlock\nclick BomberActivate\nshow");
            Assert.Contains("text BomberActivateText: DOCKED", output);
            Assert.Contains("text Hangar2Number: 1", output);
            Assert.Contains("HangarState_2=2", s.Prefs());
        }

        [Fact]
        public void UpgradesStopAtTheLastLevelAndAbilitiesAreBoughtOnce()
        {
            Session s = new Session("TutorialComplete=1", "spaceMoney=10000", "HangarState_1=1");
            // Four HullBuy clicks take the hull from level 1 to 5; the fifth finds no button left.
            // The shield and the four hull levels cost 10000 - 4450 = 5550 in total.
            string output = s.Run(Map + "click ShopButton\nclick EarthShieldBuy\nshow\nclick Hangar1Button\nclick UpgradesTab\nclick HullBuy\nclick HullBuy\nclick HullBuy\nclick HullBuy\nshow\nclick HullBuy");
            Assert.Contains("analytics event Abilities Earth Shield Level 0", output);
            Assert.DoesNotContain("button EarthShieldBuy", output);
            Assert.Contains("text HullProgress: 5/5", output);
            Assert.Contains("no active button or toggle HullBuy", output);
            Assert.Contains("earthShield=1", s.Prefs());
            Assert.Contains("HangarHullLevel_1=5", s.Prefs());
            Assert.Contains("spaceMoney=4450", s.Prefs());
        }

        [Fact]
        public void RewardedVideoPaysOnceADay()
        {
            Session s = new Session("TutorialComplete=1");
            // The reward raises 1500 to 2500. Both dumps come after it, so neither lists
            // VideoButton.
            string output = s.Run(Map + "click VideoButton\nshow\nclick HomeButton\nclick PlayButton\nshow");
            Assert.Contains("text RewardText", output);
            Assert.Contains("spaceMoney=2500", s.Prefs());
            Assert.DoesNotContain("button VideoButton", output);
        }
    }
}
