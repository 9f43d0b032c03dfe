/*
 * Builds the in-game scene in code: two cameras, the Earth and its shield, five hangars, the GUI
 * bar controls, three specials with the moon cannon, and hidden tutorial, pause and score panels.
 * Game creates each GameObject through the shared helpers and then wires components together by
 * assigning fields, so a component only sees the objects handed to it here. GUI pieces sit around
 * x GuiX, where the GUI camera is placed, away from the game world at the origin. The level list
 * is filled by calling Level for n from 1 to 30, and the Special and Digit helpers add the sprite
 * sets each control switches between.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The GUI camera is created at this x, and every GUI bar element is placed relative to it,
        /// so moving the GUI means changing only this value.
        /// </summary>
        const float GuiX = 1000;

        /// <summary>
        /// Returns ten new sprites where index i holds the sprite named "Digit" plus i, so "Digit0"
        /// is at 0 and "Digit9" at 9; each call makes a fresh array.
        /// </summary>
        static Sprite[] Digits()
        {
            Sprite[] digits = new Sprite[10];
            for (int i = 0; i < 10; i++)
            {
                digits[i] = new Sprite("Digit" + i);
            }
            return digits;
        }

        /// <summary>
        /// Adds a TextToSprite to a 0.3-sized sprite at offset x under parent and gives it its own
        /// digit array from Digits.
        /// </summary>
        static TextToSprite Digit(string name, GameObject parent, float x)
        {
            TextToSprite digit = Sprite(name, parent, x, 0, 0.3f).gameObject.AddComponent<TextToSprite>();
            digit.numbers = Digits();
            return digit;
        }

        /// <summary>
        /// Makes a tappable special button on the GUI bar at GuiX + x, y -4.2, with its number, its
        /// down time and its normal, "Active" and "Disabled" sprites named from name, plus two
        /// digit children 0.15 left and right for tens and ones. The three calls in Game use x 8,
        /// 6.7 and 5.4, which spaces the buttons 1.3 apart.
        /// </summary>
        static T Special<T>(string name, GameObject bar, float x, string number, int downTime) where T : Special
        {
            T special = Tappable(name, bar, GuiX + x, -4.2f, 0.5f).AddComponent<T>();
            special.specialNumber = number;
            special.downTime = downTime;
            special.defaultSprite = new Sprite(name);
            special.activeSprite = new Sprite(name + "Active");
            special.disabledSprite = new Sprite(name + "Disabled");
            special.tenSprite = Digit(name + "Tens", special.gameObject, -0.15f);
            special.oneSprite = Digit(name + "Ones", special.gameObject, 0.15f);
            return special;
        }

        // The 30 levels: more waves and stronger enemies as they go, EnemyA to EnemyE only.
        static Level Level(int n)
        {
            Level level = new Level();
            // Waves grow by one every four levels: level 1 has 2 waves, level 4 has 3 and level 30
            // has 2 + 7 = 9.
            int waves = 2 + n / 4;
            for (int w = 0; w < waves; w++)
            {
                // Only the first wave uses time 2; every later one uses 12. Enemy counts use
                // integer division: for n = 12 and wave 1, enemyA is 1 + 13/3 = 5, enemyB 13/6 =
                // 2, enemyC 13/9 = 1, and enemyD 12/12 = 1 because the wave index is odd; enemyE
                // appears only on the last wave from level 16 on, and 30/16 keeps it at 1.
                level.waves.Add(new Wave
                {
                    time = w == 0 ? 2 : 12,
                    position = n == 1 ? 0 : -1,
                    enemyA = 1 + (n + w) / 3,
                    enemyB = n >= 4 ? (n + w) / 6 : 0,
                    enemyC = n >= 8 ? (n + w) / 9 : 0,
                    enemyD = n >= 12 && w % 2 == 1 ? n / 12 : 0,
                    enemyE = n >= 16 && w == waves - 1 ? n / 16 : 0
                });
            }
            return level;
        }

        static void Game()
        {
            // The main camera sits at the origin and is tagged so that Camera.main finds it; the
            // GUI camera sits at GuiX and carries DrawIndicator.
            Camera game = Camera("MainCamera", 0, 0, 7);
            game.tag = "MainCamera";
            Camera gui = Camera("GuiCamera", GuiX, 0, 5);
            gui.gameObject.AddComponent<DrawIndicator>();
            Obj("EventSystem").AddComponent<EventSystem>();
            StarField(20, 150);
            // The analytics object is kept for the score panel, and the audio object for the home
            // button's click sound.
            GoogleAnalyticsV3 analytics = Analytics();
            GameObject canvas = Obj("Canvas");
            GameObject bar = Obj("GuiBar");
            PlayAudio audio = Obj("Audio").AddComponent<PlayAudio>();

            GameManager manager = Obj("GameManager").AddComponent<GameManager>();
            manager.guiCamera = gui;
            // The Earth HP bar is stretched to 15.4 along x; the shield is made as a child of the
            // Earth sprite and starts with 10 hp.
            manager.earthBar = Sprite("EarthBar", bar, GuiX - 8.5f, 4.6f, 0.1f).gameObject.AddComponent<HpBar>();
            manager.earthBar.transform.localScale = new Vector3(15.4f, 1, 1);
            GameObject earth = Sprite("Earth", null, 0, 0, 2).gameObject;
            manager.earthShield = Sprite("EarthShieldSprite", earth, 0, 0, 5).gameObject.AddComponent<EarthShield>();
            manager.earthShield.hp = 10;

            LevelManager levels = Obj("LevelManager").AddComponent<LevelManager>();
            levels.waveBar = Sprite("WaveBar", bar, GuiX - 8.5f, 4.2f, 0.1f).gameObject.AddComponent<WaveBar>();
            // The wave percentage draws tens at 0 and ones at 0.3, with the hundred sprite at
            // -0.3, to the left of both.
            WavePercent percent = levels.waveBar.wavePercent = Obj("WavePercent", bar, GuiX - 6, 4.2f).AddComponent<WavePercent>();
            percent.tenSprite = Digit("WaveTens", percent.gameObject, 0);
            percent.oneSprite = Digit("WaveOnes", percent.gameObject, 0.3f);
            percent.hundredSprite = Sprite("WaveHundred", percent.gameObject, -0.3f, 0, 0.3f).gameObject;
            // Levels are added in order, so level n sits at list index n - 1.
            for (int n = 1; n <= 30; n++)
            {
                levels.levels.Add(Level(n));
            }

            GameInput input = Obj("GameInput").AddComponent<GameInput>();
            input.guiCamera = gui;
            input.gameCamera = game;
            // The mask 1 << InputLayer selects only the layer that Tappable assigns, so the
            // hangars, specials and bar buttons are the objects on it.
            input.inputMask = 1 << InputLayer;

            // Hangars 1 to 5 are spread 72 degrees apart on a circle of radius 2.2 around the
            // Earth: hangar 1 is at (2.2, 0) and hangar 2 at about (0.68, 2.09). Index i takes
            // colors[i], and each hangar gets its own rebuild times running from 6 down to 2. The
            // hangars array is kept for the rebuild special.
            Color[] colors = { Color.green, Color.blue, Color.red, Color.magenta, new Color(1, 1, 0) };
            Hangar[] hangars = new Hangar[5];
            for (int i = 0; i < 5; i++)
            {
                float angle = i * 72 * Mathf.Deg2Rad;
                GameObject go = Tappable("Hangar" + (i + 1), null, Mathf.Cos(angle) * 2.2f, Mathf.Sin(angle) * 2.2f, 0.4f);
                go.tag = "Hangar";
                Hangar hangar = hangars[i] = go.AddComponent<Hangar>();
                hangar.hangerID = i + 1;
                hangar.hangarColor = colors[i];
                hangar.rebuildTimes = new[] { 6f, 5, 4, 3, 2 };
                hangar.typeSprites = Sprites("Hangar");
                hangar.typeInnerSprites = Sprites("HangarInner");
                Sprite("Selector", go);
                Sprite("Inner", go);
                Sprite("WayPoint", go, 0, 0, 0.3f);
                Obj("HangarNumber", go).AddComponent<TextMesh>().gameObject.AddComponent<HangarNumber>();
            }

            manager.tutorialObject = Obj("GameTutorial", canvas);
            Text("GameTutorialText", manager.tutorialObject, "Tap a hangar, then tap where its ships should fly.");
            // The close button hides the tutorial and then calls DoPause on the manager.
            Button("CloseTutorialButton", manager.tutorialObject, () =>
            {
                manager.tutorialObject.SetActive(false);
                manager.DoPause();
            });

            // The pause panel is hidden only after its three buttons are attached, so it starts
            // inactive with everything already wired.
            PauzePanel pause = Obj("PausePanel", canvas).AddComponent<PauzePanel>();
            manager.pauzePanel = pause.gameObject;
            Button("ResumeButton", pause.gameObject, pause.Resume);
            Button("RestartButton", pause.gameObject, pause.RestartGame);
            Button("PauseLevelSelectButton", pause.gameObject, pause.LevelSelect);
            pause.gameObject.SetActive(false);
            // The speed button starts showing "x2" and holds both the fast and normal sprites; the
            // pause button gets a reference to it.
            SpeedUpButton speed = Tappable("SpeedButton", bar, GuiX + 6.8f, 4.3f, 0.5f).AddComponent<SpeedUpButton>();
            speed.speedText = Obj("SpeedText", speed.gameObject).AddComponent<TextMesh>().gameObject;
            speed.speedText.GetComponent<TextMesh>().text = "x2";
            speed.fastImage = new Sprite("SpeedFast");
            speed.defaultImage = new Sprite("SpeedNormal");
            Tappable("PauseButton", bar, GuiX + 8, 4.3f, 0.5f).AddComponent<PauzeButton>().speedButton = speed;

            // Specials are numbered 1 to 3 with down times 20, 25 and 30. The rebuild special is
            // given the hangars and the shield special the Earth shield, while for the moon it is
            // the cannon that is given the special.
            Special<SpecialRebuild>("SpecialRebuild", bar, 8, "1", 20).hangars = hangars;
            Special<SpecialShield>("SpecialShield", bar, 6.7f, "2", 25).earthShield = manager.earthShield;
            SpecialMoon moonSpecial = Special<SpecialMoon>("SpecialMoon", bar, 5.4f, "3", 30);
            // The cannon holds an Animator and a laser child with a line renderer, a box collider
            // and particles; the target indicator is made without a parent, not under the moon.
            MoonCannon moon = Sprite("Moon", null, 5, 3.5f, 1).gameObject.AddComponent<MoonCannon>();
            moon.special = moonSpecial;
            moon.cannon = Sprite("Cannon", moon.gameObject).gameObject;
            moon.cannon.AddComponent<Animator>();
            GameObject beam = Obj("LaserBeam", moon.cannon);
            beam.AddComponent<LineRenderer>();
            beam.AddComponent<BoxCollider2D>();
            moon.beam = beam.AddComponent<LaserBeam>();
            moon.beam.particles = Obj("LaserParticles", beam).AddComponent<ParticleSystem>();
            moon.indicator = Sprite("MoonTarget", null, 0, 0, 0.5f).gameObject;

            // The score panel shares the Earth bar, the GUI bar, analytics and the input object
            // with the rest of the game; its three shines start hidden beside three star images.
            ScorePanel score = Obj("ScorePanel", canvas).AddComponent<ScorePanel>();
            manager.scorePanel = score.gameObject;
            score.googleAnalytics = analytics;
            score.earthBar = manager.earthBar;
            score.guiBar = bar;
            score.gameinput = input.gameObject;
            score.filledStarSprite = new Sprite("StarFilled");
            score.shines = new GameObject[3];
            score.stars = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                score.shines[i] = Obj("Shine" + (i + 1), score.gameObject);
                score.shines[i].SetActive(false);
                score.stars[i] = Item("ScoreStar" + (i + 1), score.gameObject);
            }
            score.moneyText = Text("ScoreMoney", score.gameObject);
            score.killsText = Text("ScoreKills", score.gameObject);
            score.winObjects = new[] { Text("WinText", score.gameObject, "Earth is safe!").gameObject };
            score.looseObjects = new[] { Text("LoseText", score.gameObject, "Earth is lost.").gameObject };
            // Next goes to level select and retry restarts the game; only the home button also
            // plays the button sound. The panel is hidden once all of this is built.
            score.nextButton = Button("NextLevelButton", score.gameObject, score.LevelSelect).gameObject;
            score.retryButton = Button("RetryButton", score.gameObject, score.RestartGame).gameObject;
            Button("ScoreHomeButton", score.gameObject, score.Home).onClick.AddListener(audio.PlayButton);
            score.gameObject.SetActive(false);
        }
    }
}
