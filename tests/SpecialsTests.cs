/*
 * Tests the in-level specials (rebuild, Earth shield, moon cannon), along with pause, speed,
 * window focus and camera input. Lines pulls one object's lines out of the output in order, so
 * comparing its entries shows whether that object moved or changed between two shows. Expected
 * positions, rotations and sizes are exact values from runs with Session's fixed seed.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class SpecialsTests
    {
        const string Start = "click PlayButton\nclick StartButton\n";

        /// <summary>
        /// Keeps the lines that begin with the prefix, in output order, so index n is the nth
        /// "show" of that object.
        /// </summary>
        static string[] Lines(string output, string start)
        {
            return output.Split('\n').Where(l => l.StartsWith(start)).ToArray();
        }

        [Fact]
        public void ASpecialCountsDownThenActsAndOneNotBoughtDoesNothing()
        {
            // Instant rebuild is bought but the moon cannon is not, so SpecialMoon shows its
            // disabled sprite. Tapping it and a target leaves MoonTarget inactive and the Moon at
            // its home position.
            Session s = new Session("TutorialComplete=1", "heighestSuccesLevel=1", "HangarState_1=1", "HangarFighers_1=3", "instantRebuild=1");
            string output = s.Run(Start + "wait 2\nshow SpecialRebuild\nshow SpecialMoon\ntap SpecialMoon\ntapat 0 -3\nwait 5\nshow MoonTarget\nshow Moon\nwait 15\nshow SpecialRebuild\nshow\ntap SpecialRebuild\nwait 2\nshow\nshow SpecialRebuild");
            string[] rebuild = Lines(output, "SpecialRebuild:");
            // The trailing comma in "SpecialRebuild," keeps it from matching the
            // SpecialRebuildActive sprite. The sprite is plain at 2 seconds, active at 22 seconds,
            // and plain again 2 seconds after use.
            Assert.Contains("sprite SpecialRebuild,", rebuild[0]);
            Assert.Contains("sprite SpecialRebuildActive,", rebuild[1]);
            Assert.Contains("sprite SpecialRebuild,", rebuild[2]);
            Assert.Contains("sprite SpecialMoonDisabled", output);
            Assert.Contains("MoonTarget: inactive", output);
            Assert.Contains("Moon: active, position (5.00, 3.50, 0.00), rotation 0.0", output);
            Assert.Contains("sound rebuild 0.8", output);
            string[] shows = output.Split("scene Game");
            // No fighter appears before the rebuild; three appear in the dump after it.
            Assert.DoesNotContain("Fighter", shows[1]);
            Assert.Contains("Fighter x3", shows[2]);
        }

        [Fact]
        public void TheShieldTakesEarthsDamageUntilItsHpIsGone()
        {
            Session s = new Session("TutorialComplete=1", "earthShield=1");
            string output = s.Run(Start + "click CloseTutorialButton\nwait 27\nshow EarthBar\ntap SpecialShield\nwait 1\nshow EarthShieldSprite\nwait 5\nshow EarthBar\nwait 10\nshow EarthShieldSprite\nshow EarthBar");
            string[] bar = Lines(output, "EarthBar:");
            string[] shield = Lines(output, "EarthShieldSprite:");
            // bar[0] is taken at 27 seconds, before the shield goes up. It equals bar[1], taken 6
            // seconds later with the shield up, and differs from bar[2] once the shield is hidden.
            Assert.Equal(bar[0], bar[1]);
            Assert.NotEqual(bar[1], bar[2]);
            Assert.Contains("scale (0.53, 0.53, 0.53)", shield[0]);
            Assert.Contains("hidden", shield[1]);
            Assert.Contains("sound shield2 0.35", output);
        }

        [Fact]
        public void TheMoonCannonTurnsFiresThroughEnemiesAndTurnsHome()
        {
            Session s = new Session("TutorialComplete=1", "moonCannon=1");
            // The cannon sits at the Moon's position and turns to 277.3 degrees toward the target
            // at (0, 0). Eight seconds later it is inactive and the Moon is back at rotation 0.
            string output = s.Run(Start + "click CloseTutorialButton\nwait 31\ntap SpecialMoon\ntapat 0 0\nshow MoonTarget\nwait 1\nshow Cannon\nwait 8\nshow Moon\nshow Cannon\nshow");
            Assert.Contains("MoonTarget: active, position (0.00, 0.00, 0.00)", output);
            Assert.Contains("Cannon: active, position (5.00, 3.50, 0.00), rotation 277.3", output);
            Assert.Contains("sound MoonFire 1", output);
            // The closing newline makes the colour the last item on the Moon's line.
            Assert.Contains("Moon: active, position (5.00, 3.50, 0.00), rotation 0.0, scale (1.00, 1.00, 1.00), sprite Moon, colour RGBA(1.00, 1.00, 1.00, 1.00)\n", output);
            Assert.Contains("Cannon: inactive", output);
            Assert.Contains("text ScoreKills: 2", output);
        }

        [Fact]
        public void PauseSpeedAndFocusStopAndStartTime()
        {
            Session s = new Session("TutorialComplete=1", "heighestSuccesLevel=1", "HangarState_1=1", "HangarFighers_1=3");
            // enemy[0] and enemy[1] are equal across 2 paused seconds, and no fighter launches
            // from a hangar tapped during the pause. Escape closes the pause panel. SpeedButton
            // runs between enemy[2] and enemy[3]. Focus off keeps enemy[4] and enemy[5] equal,
            // while focus on lets enemy[6] move. Splitting into three parts means two Game dumps:
            // one after the paused hangar tap and one after Restart.
            string output = s.Run(Start + "wait 4\ntap PauseButton\nshow EnemyA\nwait 2\nshow EnemyA\ntap Hangar1\ntapat 5 0\nwait 1\nshow\nkey Escape\nshow PausePanel\nwait 1\nshow EnemyA\ntap SpeedButton\nshow SpeedText\nwait 1\nshow EnemyA\ntap PauseButton\nshow SpeedText\nclick ResumeButton\nfocus off\nshow EnemyA\nwait 1\nshow EnemyA\nfocus on\nwait 1\nshow EnemyA\ntap PauseButton\nclick RestartButton\nshow\ntap PauseButton\nclick PauseLevelSelectButton\nshow");
            string[] enemy = Lines(output, "EnemyA:");
            Assert.Equal(enemy[0], enemy[1]);
            Assert.Contains("button ResumeButton", output);
            Assert.DoesNotContain("Fighter", output);
            Assert.Contains("PausePanel: inactive", output);
            Assert.Contains("position (3.80, -16.24, 0.00)", enemy[2]);
            Assert.Contains("position (3.18, -13.84, 0.00)", enemy[3]);
            Assert.Contains("SpeedText: active", output);
            Assert.Contains("SpeedText: inactive", output);
            Assert.Equal(enemy[4], enemy[5]);
            Assert.NotEqual(enemy[5], enemy[6]);
            Assert.Equal(3, output.Split("scene Game").Length);
            Assert.Contains("scene LevelSelect", output);

            s = new Session("TutorialComplete=1", "instantRebuild=1");
            // Toggling focus while the tutorial panel is open does not start the countdown: 21
            // seconds still leaves Rebuild unready, and it is ready only 21 seconds after the
            // panel closes.
            output = s.Run(Start + "focus off\nfocus on\nwait 21\nshow SpecialRebuild\nclick CloseTutorialButton\nwait 21\nshow SpecialRebuild");
            string[] rebuild = Lines(output, "SpecialRebuild:");
            Assert.Contains("sprite SpecialRebuild,", rebuild[0]);
            Assert.Contains("sprite SpecialRebuildActive,", rebuild[1]);
        }

        [Fact]
        public void CameraPansAndZoomsWithMouseAndTouch()
        {
            Session s = new Session("TutorialComplete=1", "heighestSuccesLevel=1");
            // A mouse drag of +2 in x moves the camera to x = -2 at the starting size of 7, and
            // scrolling -1 zooms out to 10.
            string output = s.Run(Start + "drag 1 1 3 1\nshow MainCamera\nscroll -1\nshow MainCamera");
            Assert.Contains("MainCamera: active, position (-2.00, 0.00, -10.00), rotation 0.0, scale (1.00, 1.00, 1.00), size 7.00", output);
            Assert.Contains("size 10.00", output);
            // The run is started with "--android": a touch drag of +2 in y moves the camera to y =
            // -2, and a pinch of 50 zooms in to 5.
            output = s.Run(Start + "drag 1 1 1 3\nshow MainCamera\npinch 50\nshow MainCamera", "--android");
            Assert.Contains("MainCamera: active, position (0.00, -2.00, -10.00), rotation 0.0, scale (1.00, 1.00, 1.00), size 7.00", output);
            Assert.Contains("size 5.00", output);
        }
    }
}
