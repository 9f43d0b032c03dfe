/*
 * Exercises the main menu: first-boot defaults, the tutorial gate on Play, the saved toggles,
 * reset, and the More Games, Escape and Quit buttons. A Session built with no entries runs
 * nothing, so its prefs file does not exist until the first Run, and that Run is a first boot.
 * Later Runs reuse the same file, so each one starts from what the previous one saved.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class HomeTests
    {
        [Fact]
        public void FirstBootGivesMoneyAndUpgradesOnceAndAStartKeepsWhatWasSaved()
        {
            Session s = new Session();
            Assert.Contains("scene Main", s.Run("show"));
            Assert.Contains("spaceMoney=1500", s.Prefs());
            for (int i = 1; i <= 5; i++)
            {
                Assert.Contains("HangarHullLevel_" + i + "=1", s.Prefs());
            }
            // The file is edited between two runs. The following "quit" run must keep the 700
            // rather than restore the 1500 default, which shows first-boot values are written only
            // once.
            File.WriteAllText(s.prefs, s.Prefs().Replace("spaceMoney=1500", "spaceMoney=700"));
            s.Run("quit");
            Assert.Contains("spaceMoney=700", s.Prefs());
        }

        [Fact]
        public void PlayOpensTheTutorialUntilItIsDone()
        {
            Session s = new Session();
            Assert.Contains("scene TutorialScene", s.Run("click PlayButton\nshow"));
            // Three NextButton clicks finish the tutorial; TutorialWalksThroughItsScreens shows
            // that they end in the Game scene.
            s.Run("click PlayButton\nclick NextButton\nclick NextButton\nclick NextButton");
            Assert.Contains("TutorialComplete=1", s.Prefs());
            Assert.Contains("scene LevelSelect", s.Run("click PlayButton\nshow"));
        }

        [Fact]
        public void TogglesAreSavedAndSoundOffPlaysNothing()
        {
            Session s = new Session("TutorialComplete=1");
            // SoundToggle is clicked before every later command, so the assertion checks that none
            // of those commands logs a "sound " line. Both toggles are then saved as 0.
            Assert.DoesNotContain("sound ", s.Run("click QualityToggle\nclick SoundToggle\nclick PlayButton\nclick ShopButton\nclick Hangar1Button"));
            Assert.Contains("Quality=0", s.Prefs());
            Assert.Contains("Sound=0", s.Prefs());
            string shown = s.Run("show");
            Assert.Contains("toggle QualityToggle: off", shown);
            Assert.Contains("toggle SoundToggle: off", shown);
        }

        [Fact]
        public void ResetStartsOverAndWhatFollowsSurvivesTheNextStart()
        {
            Session s = new Session();
            // Seeing "off" after reset and one more click means reset turned sound back on. The
            // result surviving the next run shows that the setting made after reset was saved.
            s.Run("click SoundToggle\nclick ResetButton\nclick SoundToggle");
            Assert.Contains("spaceMoney=1500", s.Prefs());
            Assert.Contains("toggle SoundToggle: off", s.Run("show"));
        }

        [Fact]
        public void MoreGamesEscapeAndQuit()
        {
            Session s = new Session();
            string output = s.Run("click MoreGamesButton\nshow\nkey Escape\nshow\nclick QuitButton\nshow");
            Assert.Contains("analytics screen More Games", output);
            Assert.Contains("open https://play.google.com/store/apps/developer?id=Sample+Studio", output);
            string[] shows = output.Split("scene Main");
            // Only two of the three shows print a Main dump. The first lacks QuitButton and the
            // second lists it.
            Assert.Equal(3, shows.Length);
            Assert.DoesNotContain("QuitButton", shows[1]);
            Assert.Contains("button QuitButton", shows[2]);
        }

        [Fact]
        public void TutorialWalksThroughItsScreens()
        {
            Session s = new Session();
            string output = s.Run("click PlayButton\nshow\nclick NextButton\nshow Screen1\nshow Screen2\nclick NextButton\nclick NextButton\nshow");
            Assert.Contains("text ScreenText1", output);
            // The only full dumps come before the first Next and after the last one, so
            // ScreenText2 never shows up in a full dump.
            Assert.DoesNotContain("text ScreenText2", output);
            Assert.Contains("Screen1: inactive", output);
            Assert.Contains("Screen2: active", output);
            Assert.Contains("scene Game", output);
            Assert.Contains("TutorialComplete=1", s.Prefs());
        }
    }
}
