/*
 * Builds the game's scenes and prefabs in code and hands them to the engine host. Register names
 * the layers, maps each scene name that Application.LoadLevel may ask for to a builder method, and
 * calls Prefabs. A builder runs only when the engine loads its scene, after the old scene's
 * objects are gone. The builders share small helpers that create an object under a parent at a
 * local position and attach a sprite, text, button, toggle or camera, wiring UI events straight to
 * methods of the scene's script object. CameraShowing and TextOf are public lookups on a running
 * scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    // The scenes and prefabs that the Unity editor would hold, built in code with placeholder art.
    public static partial class Scenes
    {
        const int InputLayer = 9;

        public static void Register()
        {
            // Layer names are written by layer number before any scene builds; for example, slot 9
            // becomes Input through InputLayer.
            LayerMask.names[0] = "Default";
            LayerMask.names[2] = "Ignore Raycast";
            LayerMask.names[5] = "UI";
            LayerMask.names[8] = "EnemyCraft";
            LayerMask.names[InputLayer] = "Input";
            // Only stores the builders. A LoadLevel of a name not registered here logs a warning
            // and leaves the current scene in place.
            Engine.RegisterScene("StartUp", StartUp);
            Engine.RegisterScene("Main", Home);
            Engine.RegisterScene("TutorialScene", Tutorial);
            Engine.RegisterScene("LevelSelect", LevelSelect);
            Engine.RegisterScene("Game", Game);
            Prefabs();
        }

        static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                // With a parent, the x and y set below are offsets from it; without one they are
                // world coordinates.
                go.transform.parent = parent.transform;
            }
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            // Load skips kept objects when it clears the old scene, so the prefab outlives scene
            // changes and serves as a template to copy.
            Engine.MakeAsset(go);
            return go;
        }

        static SpriteRenderer Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float size = 1)
        {
            SpriteRenderer r = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
            r.sprite = new Sprite(name, size, size);
            return r;
        }

        static Text Text(string name, GameObject parent, string text = "")
        {
            Text t = Obj(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        static Button Button(string name, GameObject parent, UnityAction onClick)
        {
            Button b = Obj(name, parent).AddComponent<Button>();
            b.onClick.AddListener(onClick);
            return b;
        }

        static Toggle Toggle(string name, GameObject parent, UnityAction onChange)
        {
            Toggle t = Obj(name, parent).AddComponent<Toggle>();
            // The toggle's new bool is dropped so that handlers without parameters, such as
            // CheckQuality and CheckSound, can be attached.
            t.onValueChanged.AddListener(on => onChange());
            return t;
        }

        static Camera Camera(string name, float x, float y, float size)
        {
            Camera c = Obj(name, null, x, y).AddComponent<Camera>();
            // z is set to -10 so the camera stands in front of the z = 0 plane that every Obj sits
            // on. orthographicSize is half the visible height, so a size of 5 shows y from -5 to
            // 5.
            c.transform.position = new Vector3(x, y, -10);
            c.orthographicSize = size;
            return c;
        }

        public static Camera CameraShowing(Vector3 p)
        {
            // Returns the first enabled camera on an active object, in Engine.objects order, that
            // maps p inside the screen. When views overlap, the earliest camera wins, and null
            // means no camera shows p.
            foreach (GameObject go in Engine.objects)
            {
                Camera c = go.GetComponent<Camera>();
                if (c == null || !c.enabled || !go.activeInHierarchy)
                {
                    continue;
                }
                Vector3 s = c.WorldToScreenPoint(p);
                // Edges count as inside: with Screen.width 1280, a point at screen x 1280 still
                // matches.
                if (s.x >= 0 && s.y >= 0 && s.x <= Screen.width && s.y <= Screen.height)
                {
                    return c;
                }
            }
            return null;
        }

        public static string TextOf(GameObject go)
        {
            // A UI Text wins over a TextMesh, and an object with neither gives null.
            return go.GetComponent<Text>() is Text t ? t.text : go.GetComponent<TextMesh>() is TextMesh m ? m.text : null;
        }

        static GoogleAnalyticsV3 Analytics()
        {
            return Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
        }

        static void StarField(float radius, int amount)
        {
            GameObject star = Prefab("Star");
            star.AddComponent<SpriteRenderer>().sprite = new Sprite("Star", 0.1f, 0.1f);
            StarField field = Obj("StarField").AddComponent<StarField>();
            field.star = star;
            field.galaxyRadius = radius;
            field.starAmount = amount;
        }

        static void StartUp()
        {
            GameObject loader = Obj("Loader");
            loader.AddComponent<Loader>();
            // Left inactive, so Frame never starts it and nothing is loaded yet. Once the object
            // that StartUp holds as loaderObject is set active, Loader's Start loads Main.
            loader.SetActive(false);
            Obj("StartUp").AddComponent<StartUp>().loaderObject = loader;
            Obj("UnityAnalytics").AddComponent<UnityAnalyticsIntegration>();
        }

        static void Home()
        {
            Camera("MainCamera", 0, 0, 5).tag = "MainCamera";
            StarField(10, 100);
            GoogleAnalyticsV3 analytics = Analytics();
            GameObject canvas = Obj("Canvas");
            HomeCommands home = Obj("HomeCommands").AddComponent<HomeCommands>();
            home.googleAnalytics = analytics;
            home.qualityToggle = Toggle("QualityToggle", canvas, home.CheckQuality);
            home.soundToggle = Toggle("SoundToggle", canvas, home.CheckSound);
            Button("PlayButton", canvas, home.PlayGame);
            Button("ResetButton", canvas, home.ResetData);
            Button("MoreGamesButton", canvas, home.OnMoreGamesClick);
            home.quitScreen = Obj("QuitScreen", canvas);
            Text("QuitText", home.quitScreen, "Quit the game?");
            Button("QuitButton", home.quitScreen, home.QuitGame);
            Button("CloseQuitButton", home.quitScreen, () => home.quitScreen.SetActive(false));
            // Hidden after its children are attached, so the whole subtree starts inactive and
            // Load does not wake its scripts.
            home.quitScreen.SetActive(false);
            // Receives the same GoogleAnalyticsV3 object that HomeCommands got, so both use one
            // analytics instance.
            Obj("AnalyticsLogScreen").AddComponent<AnalyticsLogScreen>().googleAnalytics = analytics;
        }

        static void Tutorial()
        {
            Camera("MainCamera", 0, 0, 5).tag = "MainCamera";
            GameObject canvas = Obj("Canvas");
            Tutorial tutorial = Obj("Tutorial").AddComponent<Tutorial>();
            string[] pages =
            {
                "Earth is under attack: enemy craft fly in from every side.",
                "Tap a hangar to select it, then tap a point to send its ships there.",
                "Buy ships, upgrades and specials in the hangar shop between levels."
            };
            // Screens are named from the 1-based index: page 0 becomes Screen1, holding
            // ScreenText1.
            tutorial.screens = new GameObject[pages.Length];
            for (int i = 0; i < pages.Length; i++)
            {
                tutorial.screens[i] = Obj("Screen" + (i + 1), canvas);
                Text("ScreenText" + (i + 1), tutorial.screens[i], pages[i]);
            }
            Button("NextButton", canvas, tutorial.Next);
        }
    }
}
