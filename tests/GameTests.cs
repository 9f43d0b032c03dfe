/*
 * Plays levels of the Game scene through Session, which feeds the host's command script and
 * returns its text output. Each test starts from saved KEY=VALUE entries and checks two things:
 * the full "show" dumps and the prefs file left afterwards. Splitting the output on "scene Game"
 * leaves the text before the first Game dump at index 0, so index 1, 2 and so on are the
 * successive Game dumps. Money figures build on the 1500 that a first boot saves, as HomeTests
 * checks.
 */
using Xunit;

namespace Tests
{
    public class GameTests
    {
        const string Start = "click PlayButton\nclick StartButton\n";
        /// <summary>
        /// Tutorial done, hangar 1 in state 1 with three fighters. The keys must match the saved
        /// keys letter for letter, because Session replaces an entry by the text before its "=".
        /// </summary>
        static readonly string[] Fighters = { "TutorialComplete=1", "HangarState_1=1", "HangarFighers_1=3" };

        [Fact]
        public void LevelOneOpensPausedThenIsWonAndSaved()
        {
            Session s = new Session(Fighters);
            string output = s.Run(Start + "wait 5\nshow\nclick CloseTutorialButton\ntap Hangar1\ntapat 5 0\nwait 3\nshow\nwait 30\nshow");
            // The three parts are the dumps after 5 seconds (tutorial panel up, no enemy yet),
            // after launching from Hangar1, and after 30 more seconds (won). The saved money is
            // 1500 + 170 = 1670.
            string[] shows = output.Split("scene Game");
            Assert.Contains("button CloseTutorialButton", shows[1]);
            Assert.DoesNotContain("EnemyA", shows[1]);
            Assert.Contains("EnemyA x1", shows[2]);
            Assert.Contains("Indicator x1", shows[2]);
            Assert.Contains("Fighter x3", shows[2]);
            Assert.Contains("text ScoreKills: 2", shows[3]);
            Assert.Contains("text ScoreMoney: 170", shows[3]);
            Assert.Contains("text WinText", shows[3]);
            Assert.Contains("LevelComplete1=3", s.Prefs());
            Assert.Contains("heighestSuccesLevel=1", s.Prefs());
            Assert.Contains("spaceMoney=1670", s.Prefs());
        }

        [Fact]
        public void StarsFollowEarthsHealthAndTheFirstWinBonusComesOnce()
        {
            Session s = new Session(Fighters);
            // Waiting 50 seconds before launching lets Earth take damage, so the win saves 2 stars
            // instead of 3.
            string output = s.Run(Start + "click CloseTutorialButton\nwait 50\ntap Hangar1\ntapat 0.5 0\nwait 30\nshow");
            Assert.Contains("text ScoreMoney: 170", output);
            Assert.Contains("LevelComplete1=2", s.Prefs());
            // The replay earns only 20, so spaceMoney goes 1670 + 20 = 1690. The star count rises
            // to 3 because this run launches at once.
            output = s.Run("click PlayButton\ntap Level1\nclick StartButton\nclick CloseTutorialButton\ntap Hangar1\ntapat 5 0\nwait 35\nshow");
            Assert.Contains("text ScoreMoney: 20", output);
            Assert.Contains("LevelComplete1=3", s.Prefs());
            Assert.Contains("spaceMoney=1690", s.Prefs());
        }

        [Fact]
        public void EarthFallsAndTheLevelIsLostThenRetried()
        {
            Session s = new Session("TutorialComplete=1", "heighestSuccesLevel=9");
            string output = s.Run(Start + "wait 5\nshow EarthBar\nwait 55\nshow EarthBar\nshow\nclick RetryButton\nshow");
            // Between the two samples the bar's x scale drops from 15.40 to -0.27 and the bar
            // turns inactive as Earth falls.
            Assert.Contains("EarthBar: active, position (991.50, 4.60, 0.00), rotation 0.0, scale (15.40", output);
            Assert.Contains("EarthBar: inactive, position (991.50, 4.60, 0.00), rotation 0.0, scale (-0.27", output);
            string[] shows = output.Split("scene Game");
            Assert.Contains("text LoseText", shows[1]);
            Assert.Contains("button RetryButton", shows[1]);
            Assert.DoesNotContain("LoseText", shows[2]);
            // A lost level leaves the saved highest level at 9.
            Assert.Contains("heighestSuccesLevel=9", s.Prefs());
        }

        [Fact]
        public void HangarsFollowTheShopAndDeadCraftsAreRebuilt()
        {
            // Hangar 2 is saved in state 3 with two defenders, and hangar 3 has no entry.
            Session s = new Session("TutorialComplete=1", "heighestSuccesLevel=9", "HangarState_1=1", "HangarFighers_1=3", "HangarState_2=3", "HangarDefenders_2=2");
            string commands = Start + "show\ntap Hangar2\ntapat -1 0\ntap Hangar1\ntapat 0.5 0\nwait 3\nshow\n";
            for (int i = 0; i < 20; i++)
            {
                // Twenty samples, 2 seconds apart, catch the hangar count falling when a craft
                // dies and rising again when it is rebuilt.
                commands += "wait 2\nshow HangarNumber\n";
            }
            string output = s.Run(commands);
            Assert.Contains("text HangarNumber: 3", output);
            Assert.Contains("text HangarNumber: 2", output);
            Assert.Contains("Defender x2", output);
            Assert.Contains("Hangar3: inactive", s.Run(Start + "show Hangar3"));
            // Searching from the first "Defender x2" finds a later count of 2, and after it a
            // count of 3, which is the rebuild.
            int dead = output.IndexOf(", text 2", output.IndexOf("Defender x2"));
            Assert.True(dead > 0);
            Assert.Contains(", text 3", output.Substring(dead));
        }
    }
}
