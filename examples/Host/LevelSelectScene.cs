/*
 * Builds the level select scene and supplies the helpers the game scene also uses: tappable
 * sprites, UI images, pay buttons and ship sprite triples. LevelSelect makes the cameras, the
 * level commands and buttons, 31 linked level blocks, the select input, the hangar shop and the
 * video reward screen. HangarShop fills the shop object with six hangar buttons, two tabbed pages
 * of ship and upgrade items, an abilities page and an unlock panel. Tab, Ship, Upgrade or Ability
 * builds each piece, which is then stored in a UIHangarManager field. The shop is built while
 * active and hidden at the end, and its open and close buttons only toggle it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The sprite is sized radius * 2 and is put on InputLayer with a circle collider of
        /// radius, half the size passed to Sprite; radius 0.6 gives size 1.2 and a 0.6 collider.
        /// The input masks built as 1 &lt;&lt; InputLayer rely on this layer.
        /// </summary>
        static GameObject Tappable(string name, GameObject parent, float x, float y, float radius)
        {
            SpriteRenderer r = Sprite(name, parent, x, y, radius * 2);
            r.gameObject.layer = InputLayer;
            r.gameObject.AddComponent<CircleCollider2D>().radius = radius;
            return r.gameObject;
        }

        /// <summary>
        /// A UI Image whose sprite has the object's own name.
        /// </summary>
        static Image Item(string name, GameObject parent)
        {
            Image image = Obj(name, parent).AddComponent<Image>();
            image.sprite = new Sprite(name);
            return image;
        }

        // A paying button: BuyButton keeps it unpressable while the money is short.
        static Button Pay(string name, GameObject parent, int cost, UnityEngine.Events.UnityAction onClick, PlayAudio audio)
        {
            Button b = Button(name, parent, onClick);
            b.onClick.AddListener(audio.PlayBuy);
            BuyButton buy = b.gameObject.AddComponent<BuyButton>();
            buy.cost = cost;
            buy.costText = Text(name + "Cost", b.gameObject);
            return b;
        }

        /// <summary>
        /// Always three sprites, in the order Fighter, Bomber, Defender, each with the prefix in
        /// front of that word.
        /// </summary>
        static Sprite[] Sprites(string name)
        {
            return new[] { new Sprite(name + "Fighter"), new Sprite(name + "Bomber"), new Sprite(name + "Defender") };
        }

        /// <summary>
        /// Uses the same camera layout as the game scene, with the GUI camera at x 1000, but gives
        /// the GUI camera no DrawIndicator.
        /// </summary>
        static void LevelSelect()
        {
            Camera game = Camera("MainCamera", 0, 0, 7);
            game.tag = "MainCamera";
            Camera gui = Camera("GuiCamera", 1000, 0, 5);
            Obj("EventSystem").AddComponent<EventSystem>();
            GameObject canvas = Obj("Canvas");
            PlayAudio audio = Obj("Audio").AddComponent<PlayAudio>();
            GoogleAnalyticsV3 analytics = Analytics();

            // The commands object receives both level sprites, the level text, the main camera's
            // transform and the finish message panel.
            LevelSelectCommands commands = Obj("LevelSelectCommands").AddComponent<LevelSelectCommands>();
            commands.selectedSprite = new Sprite("LevelSelected");
            commands.deselectedSprite = new Sprite("Level");
            commands.levelText = Text("LevelText", canvas);
            commands.cameraT = game.transform;
            commands.finishGameObject = Obj("FinishGame", canvas);
            Text("FinishText", commands.finishGameObject, "You saved Earth: the game is finished.");
            // Start and home also play the button sound on click; the rate button does not.
            Button("StartButton", canvas, commands.StartGame).onClick.AddListener(audio.PlayButton);
            Button("HomeButton", canvas, commands.GoHome).onClick.AddListener(audio.PlayButton);
            Button("RateButton", canvas, commands.RateGamePress);

            // Blocks zigzag along x: level n sits at x (n - 1) * 2.5, at y 1.5 when n is even and
            // -1.5 when it is odd, so level 1 is at (0, -1.5) and level 2 at (2.5, 1.5). Each
            // block starts with the deselected sprite.
            LevelBlock previous = null;
            for (int n = 1; n <= 31; n++)
            {
                GameObject go = Tappable("Level" + n, null, (n - 1) * 2.5f, n % 2 == 0 ? 1.5f : -1.5f, 0.6f);
                go.GetComponent<SpriteRenderer>().sprite = commands.deselectedSprite;
                LevelBlock block = go.AddComponent<LevelBlock>();
                block.thisLevel = n;
                block.levelText = Obj("Level" + n + "Number", go).AddComponent<TextMesh>();
                block.line = Sprite("Level" + n + "Line", go).gameObject;
                block.stars = new GameObject[3];
                // Each block has three stars at x -0.4, 0 and 0.4, placed 0.8 up.
                for (int i = 0; i < 3; i++)
                {
                    block.stars[i] = Sprite("Level" + n + "Star" + (i + 1), go, i * 0.4f - 0.4f, 0.8f, 0.3f).gameObject;
                }
                // Each block links back to the one before it, and that one links forward to it, so
                // level 1 has no previous block and level 31 has no next.
                if (previous != null)
                {
                    block.previous = previous.gameObject;
                    previous.next = go;
                }
                previous = block;
            }

            SelectInput input = Obj("SelectInput").AddComponent<SelectInput>();
            input.guiCamera = gui;
            input.gameCamera = game;
            input.inputMask = 1 << InputLayer;
            // The same shop object is stored as the select input's preventTouch and is what the
            // shop and close buttons activate and deactivate.
            GameObject shop = input.preventTouch = Obj("HangarShop", canvas);
            Button("ShopButton", canvas, () => shop.SetActive(true)).onClick.AddListener(audio.PlayButton);
            Button("CloseShopButton", shop, () => shop.SetActive(false)).onClick.AddListener(audio.PlayButton);
            // The shop's content is built while the shop is still active and is hidden only
            // afterwards.
            HangarShop(shop, audio, analytics);
            shop.SetActive(false);

            // The video button calls ShowVideoAd; the reward screen's close button deactivates
            // that screen.
            VideoAdManager video = Obj("VideoAdManager").AddComponent<VideoAdManager>();
            video.playVideoButton = Button("VideoButton", canvas, video.ShowVideoAd).gameObject;
            video.getRewardScreen = Obj("RewardScreen", canvas);
            Text("RewardText", video.getRewardScreen, "You got 1000 money.");
            Button("CloseRewardButton", video.getRewardScreen, () => video.getRewardScreen.SetActive(false));
        }

        /// <summary>
        /// Turns the shop object into the UIHangarManager and fills it. Every piece built here is
        /// stored in a manager field, and most buttons call back into manager methods.
        /// </summary>
        static void HangarShop(GameObject shop, PlayAudio audio, GoogleAnalyticsV3 analytics)
        {
            UIHangarManager manager = shop.AddComponent<UIHangarManager>();
            manager.googleAnalytics = analytics;
            // The cash label is a Text with a CashUpdate on the same object.
            Obj("Cash", shop).AddComponent<Text>().gameObject.AddComponent<CashUpdate>();
            manager.sideImage = Item("SideImage", shop);
            // Six buttons are built. For i from 0 to 4 they are hangars 1 to 5 with colors[i] and
            // go into hangarButtons[i]; i = 5 is the home hangar with id -10, coloured white and
            // stored in homeHangar, so the array needs only five slots.
            Color[] colors = { Color.green, Color.blue, Color.red, Color.magenta, new Color(1, 1, 0) };
            manager.hangarButtons = new HangarButton[5];
            for (int i = 0; i <= 5; i++)
            {
                // id is declared inside the loop body, so each click lambda captures its own
                // value. A for loop's i is one variable shared by all iterations, and capturing it
                // instead would make every button see the value i has after the loop ends.
                int id = i == 5 ? -10 : i + 1;
                string name = i == 5 ? "HomeHangar" : "Hangar" + id;
                HangarButton button = Button(name + "Button", shop, () => manager.OnHangarClick(id)).gameObject.AddComponent<HangarButton>();
                // The border is a separate child with a RectTransform that holds the border Image
                // and, under it, the inside Item.
                GameObject image = new GameObject("Image", typeof(RectTransform));
                image.transform.parent = button.transform;
                button.imageTransform = (RectTransform)image.transform;
                button.borderImage = image.AddComponent<Image>();
                button.insideImage = Item(name + "Inside", image);
                button.textNumber = Text(name + "Number", button.gameObject);
                button.hangarID = id;
                button.borderSprites = Sprites("Border");
                button.insideSprites = Sprites("Inside");
                button.hangarColor = i == 5 ? Color.white : colors[i];
                if (i < 5)
                {
                    manager.hangarButtons[i] = button;
                }
                else
                {
                    manager.homeHangar = button;
                }
            }

            GameObject shipsPage = Obj("ShipsPage", shop);
            GameObject upgradesPage = Obj("UpgradesPage", shop);
            // The two tabs point at each other through otherTab and call ChangeTab with "SHIPS" or
            // "UPGRADE".
            manager.shipTab = Tab("ShipsTab", shop, shipsPage, () => manager.ChangeTab("SHIPS"));
            manager.upgradeTab = Tab("UpgradesTab", shop, upgradesPage, () => manager.ChangeTab("UPGRADE"));
            manager.shipTab.otherTab = manager.upgradeTab;
            manager.upgradeTab.otherTab = manager.shipTab;

            // Ships get ids 1 to 3, maximum counts 5, 4 and 3, unlock costs 700, 1000 and 1300,
            // and per-ship costs 800, 900 and 1000; the fighter's unlock button calls
            // UnlockHangar.
            PageShips ships = manager.pageShips = shipsPage.AddComponent<PageShips>();
            ships.figher = Ship("Fighter", shipsPage, 1, 5, 700, manager.UnlockHangar, 800, manager.BuyFighter, manager, audio);
            ships.bomber = Ship("Bomber", shipsPage, 2, 4, 1000, manager.UnlockBomber, 900, manager.BuyBomber, manager, audio);
            ships.defender = Ship("Defender", shipsPage, 3, 3, 1300, manager.UnlockDefender, 1000, manager.BuyDefender, manager, audio);

            // The three upgrade items are stored on the manager and are also listed in the
            // upgrades page's items, in hull, damage, rebuild order.
            PageUpgrades upgrades = manager.pageUpgrades = upgradesPage.AddComponent<PageUpgrades>();
            manager.hullItem = Upgrade("Hull", upgradesPage, PageItemUpgrade.Field.Hull, manager.BuyImprovedHull, audio);
            manager.damageItem = Upgrade("Damage", upgradesPage, PageItemUpgrade.Field.Damage, manager.BuyImprovedDamage, audio);
            manager.rebuildItem = Upgrade("Rebuild", upgradesPage, PageItemUpgrade.Field.Rebuild, manager.BuyRebuildSpeed, audio);
            upgrades.items = new[] { manager.hullItem, manager.damageItem, manager.rebuildItem };

            // Abilities cost 2500, 2000 and 4000 and live on their own page, which is not one of
            // the tabbed pages.
            GameObject abilities = Obj("AbilitiesPage", shop);
            manager.earthShield = Ability("EarthShield", abilities, 2500, manager.BuyEarthShield, audio);
            manager.instantRebuild = Ability("InstantRebuild", abilities, 2000, manager.BuyInstantRebuild, audio);
            manager.moonCannon = Ability("MoonCannon", abilities, 4000, manager.BuyMoonCannon, audio);

            // The unlock panel holds one 700 pay button calling UnlockHangar and starts hidden.
            manager.unlockHangar = Obj("UnlockHangarPanel", shop);
            Pay("UnlockHangarButton", manager.unlockHangar, 700, manager.UnlockHangar, audio);
            manager.unlockHangar.SetActive(false);
            // These hand the manager groups of objects: the two tab pages, then the tabs together
            // with their pages, then the abilities page.
            manager.forceAwake = new[] { shipsPage, upgradesPage };
            manager.hideFields = new[] { manager.shipTab.gameObject, manager.upgradeTab.gameObject, shipsPage, upgradesPage };
            manager.homeFields = new[] { abilities };
        }

        /// <summary>
        /// Makes a button, adds an Image to it after Button returns, gives it normal and "Selected"
        /// sprites named from name, and stores the page it stands for in tabObject.
        /// </summary>
        static HangarTab Tab(string name, GameObject parent, GameObject page, UnityEngine.Events.UnityAction onClick)
        {
            HangarTab tab = Button(name, parent, onClick).gameObject.AddComponent<HangarTab>();
            tab.gameObject.AddComponent<Image>();
            tab.normalSprite = new Sprite(name);
            tab.selectedSprite = new Sprite(name + "Selected");
            tab.tabObject = page;
            return tab;
        }

        /// <summary>
        /// Builds one ship item: an amount text, an activate button that carries its own text child
        /// and calls SwitchHangarState with this ship's id, and two pay buttons, one to unlock at
        /// unlockCost and one to buy a ship at cost, each playing the buy sound through Pay.
        /// </summary>
        static PageItemShip Ship(string name, GameObject page, int id, int max, int unlockCost, UnityEngine.Events.UnityAction unlock, int cost, UnityEngine.Events.UnityAction buy, UIHangarManager manager, PlayAudio audio)
        {
            PageItemShip ship = Item(name + "Item", page).gameObject.AddComponent<PageItemShip>();
            ship.shipID = id;
            ship.maxAmountShips = max;
            ship.amountText = Text(name + "Amount", ship.gameObject);
            ship.activeButton = Button(name + "Activate", ship.gameObject, () => manager.SwitchHangarState(id)).gameObject;
            ship.activeButtonText = Text(name + "ActivateText", ship.activeButton);
            ship.unlockButton = Pay(name + "Unlock", ship.gameObject, unlockCost, unlock, audio).gameObject;
            ship.plusOneButton = Pay(name + "Buy", ship.gameObject, cost, buy, audio).gameObject;
            ship.selectedSprite = new Sprite(name + "Selected");
            return ship;
        }

        /// <summary>
        /// Every upgrade gets the same five-entry cost table starting at 0, a "Done" sprite and a
        /// buy button that also plays the buy sound; buttonObject is that button's GameObject.
        /// </summary>
        static PageItemUpgrade Upgrade(string name, GameObject page, PageItemUpgrade.Field field, UnityEngine.Events.UnityAction buy, PlayAudio audio)
        {
            PageItemUpgrade item = Item(name + "Item", page).gameObject.AddComponent<PageItemUpgrade>();
            item.field = field;
            item.cost = new[] { 0, 250, 500, 900, 1400 };
            item.activeSprite = new Sprite(name + "Done");
            item.progressText = Text(name + "Progress", item.gameObject);
            item.costText = Text(name + "Cost", item.gameObject);
            item.button = Button(name + "Buy", item.gameObject, buy);
            item.button.onClick.AddListener(audio.PlayBuy);
            item.buttonObject = item.button.gameObject;
            return item;
        }

        /// <summary>
        /// An ability item with one fixed cost, a buy button that also plays the buy sound, and a
        /// "Bought" sprite.
        /// </summary>
        static PageAbility Ability(string name, GameObject page, int cost, UnityEngine.Events.UnityAction buy, PlayAudio audio)
        {
            PageAbility ability = Item(name + "Item", page).gameObject.AddComponent<PageAbility>();
            ability.cost = cost;
            ability.costText = Text(name + "Cost", ability.gameObject);
            ability.buyButton = Button(name + "Buy", ability.gameObject, buy);
            ability.buyButton.onClick.AddListener(audio.PlayBuy);
            ability.activeSprite = new Sprite(name + "Bought");
            return ability;
        }
    }
}
