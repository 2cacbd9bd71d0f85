// The "Game" scene: the factory. Numbers the code does not hold (building prices and times, positions, speeds, powerup timings,
// offers) are chosen here, small and plain; each such choice is marked "chosen".
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Scenes;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the factory scene in code, one object at a time, through Add, Object, Button and Prefab
/// from Scenes, and wires the fields each component needs. Public fields are assigned directly.
/// Fields that are only reachable by name go through Set, which uses reflection. Build runs from
/// top to bottom in dependency order and hands whole clusters to Stand, ParkingLot, Powerups and
/// DebugPanel. A few objects created early are captured in locals so later steps can link to them,
/// such as the storehouse appearance, the camera settings and the top bar. Panel prefabs come from
/// Resources, and Rows looks up their numbered rows.
/// </summary>
public static class Game
{
    /// <summary>
    /// Indexed by stand number minus one, so the five entries match the stands 1 to 5 that Build
    /// creates.
    /// </summary>
    static readonly string[] standNames = { "Spawalnia", "Lakiernia", "Tapicernia", "Montownia", "Elektryka" }; // chosen
    /// <summary>
    /// Indexed by raw material number minus one; for example, raw material 3 gets price 30.
    /// </summary>
    static readonly int[] rawMaterialPrices = { 20, 10, 30, 20, 20 };

    public static void Build()
    {
        // Roots start in this order: what a Start reads must have started before it.
        DebugPanel(Add<Testing>("Testing"));
        Add<PanelManager>("PanelManager");
        Add<PanelAnimation>("PanelAnimation");
        Add<Settings>("Settings");
        Add<Flags>("Flags");
        Add<Ads>("Ads");
        // Only the orthographic size is set on the camera here; CameraSettings, added next, is
        // what ZoomIn and ZoomOut on the HUD call.
        Add<Camera>("Main Camera").orthographicSize = 5f; // chosen
        var cameraSettings = Add<CameraSettings>("CameraSettings");
        Add<Bonuses>("Bonuses");
        var quickUpgrades = Add<QuickUpgrades>("QuickUpgrades");
        // One UpgradeSprite for every value of QuickUpgradeType, each carrying only its type.
        quickUpgrades.upgradeSprites = System.Enum.GetValues(typeof(QuickUpgradeType)).Cast<QuickUpgradeType>()
            .Select(t => new UpgradeSprite { upgrade = t }).ToList();
        // The one currency image prefab is shared by QuickUpgrades and EarningsAnimatorManager,
        // which both receive it through Set.
        var currencyImage = Prefab<CurrencyAnimationImage>("Currency animation image");
        Set(quickUpgrades, "_currencyAnimationImagePrefab", currencyImage);
        var topBar = Add<TopBar>("TopBar");
        // The buy-crystals handler looks up the BuyingCrystalsPanel singleton only when tapped, so
        // the panel added later in Build already exists by then.
        Object("Crystals container/Buy button image", topBar.transform).AddComponent<Button>().onClick.AddListener(() => Singleton<BuyingCrystalsPanel>.Instance.Show());
        var earnings = Add<EarningsAnimatorManager>("EarningsAnimatorManager");
        Set(earnings, "_currencyAnimationImagePrefab", currencyImage);
        // Two animation entries, both flying to the top bar and both capped at 5 images: money
        // uses 100 per step, crystals 1 per step.
        Set(earnings, "_currencyAnimDataList", new List<CurrencyAnimData>
        {
            new CurrencyAnimData { typeOfAnimation = CurrencyAnimType.Money, animationDestination = topBar.transform, currencyPerStep = 100, maxCurrencyImages = 5 }, // chosen
            new CurrencyAnimData { typeOfAnimation = CurrencyAnimType.Crystals, animationDestination = topBar.transform, currencyPerStep = 1, maxCurrencyImages = 5 }, // chosen
        });
        var payment = Prefab<PaymentAnimationPooledObject>("Payment animation");
        // The payment prefab gets its Text child before PaymentAnimation receives it, so every
        // pooled copy carries the text component.
        Object("Text", payment.transform).AddComponent<TMPro.TextMeshProUGUI>();
        Set(Add<PaymentAnimation>("PaymentAnimation"), "_paymentAnimationPrefab", payment);
        Add<Combo>("Combo");

        // The storehouse starts before the raw materials it keeps, they before the production, and it before the stands.
        var storehouse = Add<Storehouse>("Storehouse");
        // Storehouse and appearance point at each other through their own fields, so either side
        // can reach the other.
        var storehouseAppearance = Add<StorehouseAppearance>("Appearance", storehouse.transform);
        storehouse.appearance = storehouseAppearance;
        storehouseAppearance.storehouse = storehouse;
        storehouseAppearance.storehouseProgressbar = Add<StandAndStorehouseProgressbar>("Progressbar", storehouse.transform);
        // The storehouse progress bar starts hidden.
        storehouseAppearance.storehouseProgressbar.gameObject.SetActive(false);
        // Creates raw materials 1 to 5 as children of the storehouse; for example, material 2 gets
        // number 2 and price 10.
        for (int n = 1; n <= 5; n++)
        {
            var material = Add<RawMaterial>("Raw material " + n, storehouse.transform);
            material.number = n;
            material.price = rawMaterialPrices[n - 1];
        }
        var rawMaterials = ((GameObject)Resources.Load("Sprites/Panels/Raw materials/Panel container")).transform;
        // Both state variants of each of the five rows are switched off in the loaded panel
        // prefab, so copies of it start with neither variant showing.
        for (int n = 1; n <= 5; n++)
            foreach (var part in new[] { "/Can buy or sell raw material", "/Can't buy or sell raw material" })
                rawMaterials.Find("Scroll rect/Mask/Content/Raw material container " + n + part).gameObject.SetActive(false);
        foreach (var amount in new[] { "1", "10", "100" }) rawMaterials.Find("Choose the amount/" + amount); // chosen
        Add<Production>("Production");
        Add<RoutesTracer>("RoutesTracer");
        ParkingLot();
        Add<CarSeller>("CarSeller");
        var qualityControl = Object("Quality control");
        // The stand and its worker container sit under the quality control root, and
        // ProductionController receives that root.
        var qualityControlStand = Add<QualityControlStand>("QualityControlStand", qualityControl.transform);
        Object("Quality control worker container", qualityControlStand.transform);
        Object("Graphics", qualityControl.transform).SetActive(false); // chosen: shown when the whole line is built
        var controller = Add<ProductionController>("ProductionController");
        controller.qualityControl = qualityControl;
        // Ten waypoints: indices 0 to 2 run right along y 0, indices 3 to 6 run up x 5, and
        // indices 7 to 9 run left along y 8, ending at (-1, 8).
        var line = Waypoints("Line", new[] { (1, 0), (3, 0), (5, 0), (5, 2), (5, 4), (5, 6), (5, 8), (3, 8), (1, 8), (-1, 8) }); // chosen
        var standPanel = Add<BuildOrUpgradeStandPanel>("BuildOrUpgradeStandPanel");
        // Stands take line points 1, 3, 4, 5 and 7, so stand 1 sits at (3, 0), stand 3 at (5, 4)
        // and stand 5 at (3, 8).
        for (int n = 1; n <= 5; n++) Stand(n, line[new[] { 1, 3, 4, 5, 7 }[n - 1]].position, standPanel);
        var subassemblies = Add<Subassemblies>("Subassemblies");
        subassemblies.subassembliesContainer = Object("Subassemblies container").transform;
        // The template subassembly lives under Subassemblies and becomes subassemblyPrefab; it
        // follows all ten line waypoints in order.
        var template = Add<Subassembly>("Subassembly", subassemblies.transform);
        template.waypoints = line.ToList();
        template.speed = 1f; // chosen
        template.spriteRenderer = template.gameObject.AddComponent<SpriteRenderer>();
        template.spriteRenderer.enabled = false;
        // Six empty sprite slots and six matching flip flags for the full car upgrade, plus five
        // empty skipped-stand sprites, one per stand.
        template.spritesFullCarUpgrade = Enumerable.Repeat<Sprite>(null, 6).ToList();
        template.flipXFullCarUpgrade = Enumerable.Repeat(false, 6).ToList();
        template.spritesWhenStandWasSkipped = Enumerable.Repeat<Sprite>(null, 5).ToList();
        Object("Canvas/Text", template.transform).AddComponent<TMPro.TextMeshProUGUI>();
        subassemblies.subassemblyPrefab = template.gameObject;

        Powerups();
        Add<Era>("Era");
        Add<Forklift>("Forklift");
        var sheikh = Add<Sheikh>("Sheikh");
        // The sheikh path has two transforms; the first stays at its initial position and the
        // second is moved to (2, 0, 0).
        sheikh.path = new[] { Object("Sheikh path 1").transform, Object("Sheikh path 2").transform }; // chosen
        sheikh.path[1].position = new Vector3(2f, 0f, 0f);
        var prestige = Add<Prestige>("Prestige");
        Add<OfflineIncomeManager>("OfflineIncomeManager");
        var humanResources = Add<HumanResources>("HumanResources");
        Rows("Human resources/Recruitment Department", "Workers", 4);
        // Asks for one row per Perks value from 0 through Outstanding; row i is then read as the
        // perk (Perks)i.
        var perks = Rows("Human resources/Explanation of perks panel", "Mask/Content", (int)Perks.Outstanding + 1);
        foreach (Transform row in perks)
        {
            // Each row's text shows the perk information and the maximum accuracy, speed and
            // strength of a worker with that perk after SetMaxCharacteristics.
            var worker = new Worker { Perk = (Perks)row.GetSiblingIndex() };
            worker.SetMaxCharacteristics();
            var c = worker.characteristics;
            row.Find("Information").GetComponent<TMPro.TextMeshProUGUI>().text = humanResources.GetPerkInformation(worker) + "\nDokładność " + c.maxAccuracy + "\nSzybkość " + c.maxSpeed + "\nSiła " + c.maxStrength; // chosen
        }
        Add<Notifications>("Notifications");
        Add<DailyLogin>("DailyLogin");
        Add<Tasks>("Tasks");
        Add<Merchant>("Merchant");
        Add<Bankruptcy>("Bankruptcy");
        Add<RedeemCode>("RedeemCode");
        Add<ReportProblem>("ReportProblem");
        Add<TransformWorldPositionToRectTransformPosition>("TransformWorldPositionToRectTransformPosition");
        Add<RefundFromApi>("RefundFromApi");
        Add<DetectionOfCheating>("DetectionOfCheating");
        Add<LeavingGame>("LeavingGame");

        var ui = Object("UI").transform;
        Object("Panels/Map", ui);
        var menu = Add<Menu>("Menu", ui);
        // These menu buttons only get objects; no handlers are attached to them here.
        foreach (var path in new[] { "Left menu/Company button", "Right menu/Ranking button", "Right menu/Fans duel button" })
            Object(path, menu.transform);
        menu.leftMenu = menu.transform.Find("Left menu").gameObject;
        menu.rightMenu = menu.transform.Find("Right menu").gameObject;
        // Buttons creates each named child under the menu side and returns their Button components
        // in the order given.
        menu.leftMenuButtons = Buttons(menu.leftMenu.transform, ("Human resources button", menu.HumanResourcesButton),
            ("Raw materials button", menu.RawMaterialsButton), ("Production button", menu.ProductionButton));
        menu.rightMenuButtons = Buttons(menu.rightMenu.transform, ("Mailbox button", menu.MailboxButton), ("Tasks button", menu.TasksButton),
            ("Achievements button", menu.AchievementsButton), ("Map button", menu.MapButton), ("Bonuses button", menu.BonusesButton),
            ("Daily login button", menu.DailyLoginButton));
        // Both the hide and the show button call MoveLeftPanel; only the visible one starts
        // active.
        menu.leftMenuVisibleButton = Button("Hide left menu", menu.transform, menu.MoveLeftPanel);
        menu.leftMenuHiddenButton = Button("Show left menu", menu.transform, menu.MoveLeftPanel);
        menu.leftMenuHiddenButton.SetActive(false);
        menu.rightMenuButton = Button("Right menu arrow", menu.transform, menu.MoveRightPanel);
        menu.rightMenuButton.SetActive(false); // Menu shows it on a narrow screen
        var tutorial = Add<Tutorial>("Tutorial", ui);
        tutorial.skipButton = Button("skipButton", tutorial.transform, tutorial.Skip);
        tutorial.skipButton.SetActive(false);
        Add<BonusesPanel>("BonusesPanel", ui);
        Rows("Bonuses/Panel container", "Mask/Content", 25); // a row for each bonus of Bonuses
        var crystalsPanel = Add<BuyingCrystalsPanel>("BuyingCrystalsPanel", ui);
        // One free-crystals button gets both FreeCrystals and FreeCrystalsButtonWasPressed, and
        // its Button is stored in the freeCrystals field through Set.
        Set(crystalsPanel, "freeCrystals", Button("freeCrystals", crystalsPanel.transform, crystalsPanel.FreeCrystals, crystalsPanel.FreeCrystalsButtonWasPressed).GetComponent<Button>());
        // Product ids go to offer rows by sibling index: row 0 gets the first id and row 5 the
        // last.
        var products = new[] { "krysztal125", "krysztal425", "1000krysztal", "2500krysztal", "6000krysztal", "17500krysztal" };
        foreach (Transform offer in Rows("Buying crystals/Panel container", "Offers container", products.Length))
        {
            offer.Find("Buy").GetComponent<Button>();
            offer.Find("Buy").GetComponent<UnityEngine.Purchasing.IAPButton>().productId = products[offer.GetSiblingIndex()];
        }
        var quickUpgradesPanel = Add<QuickUpgradesPanel>("QuickUpgradesPanel", ui);
        var era = ((GameObject)Resources.Load("Sprites/Panels/Quick upgrades/Panel container")).GetComponent<QuickUpgradePanelUI>().eraContainerPrefab.GetComponent<EraContainerUI>();
        // The era container prefab lists its five QuickUpgradeUI children, named Upgrade 1 to
        // Upgrade 5, in order.
        era.upgrades = Enumerable.Range(1, 5).Select(i => era.transform.Find("Upgrade " + i).GetComponent<QuickUpgradeUI>()).ToList(); // 30 upgrades in 6 eras
        ((GameObject)Resources.Load("Animations/Mechant animation")).transform.Find("Merchant button"); // chosen
        Add<DailyLoginPanel>("DailyLoginPanel", ui);
        Rows("Daily login/Panel container", "Rewards", 6); // a row for each reward of DailyLogin
        Add<AchievementsPanel>("AchievementsPanel", ui);
        var settingsPanel = Add<SettingsPanel>("SettingsPanel", ui);
        // Rows returns the languages container, and its parent holds the two link objects used on
        // the next line.
        var settings = Rows("Settings/Panel container", "Languages container", 7).parent; // a row for each language of Settings
        foreach (var link in new[] { "Privacy Policy", "Terms and Conditions" }) settings.Find(link).GetComponent<OpenHyperlinks>();
        Add<NoInternetConnection>("NoInternetConnection", ui);
        // This prefab is registered under the Information panel path instead of the default
        // Prefabs path.
        var account = Prefab<LoginManager>("Problem with account", "Sprites/Panels/Information/Problem with account");
        account.nickInputField = Add<InputField>("nickInputField", account.transform);
        account.submitButton = Add<Button>("submitButton", account.transform);
        account.errorText = Add<TMPro.TextMeshProUGUI>("errorText", account.transform);
        account.waitingForServerResponse = Add<Animator>("waitingForServerResponse", account.transform).gameObject;
        Add<Loading>("Loading", ui);
        var upgrades = Add<UpgradeParkingOrStorehouse>("UpgradeParkingOrStorehouse", ui);
        storehouseAppearance.upgradeButton = Button("upgradeButton", storehouse.transform, upgrades.ShowUpgradeStorehousePanel);
        // Finds the ParkingAppearance that ParkingLot created earlier in Build; its upgrade button
        // opens the parking upgrade panel.
        var parkingAppearance = Object.FindObjectOfType<ParkingAppearance>();
        parkingAppearance.upgradeButton = Button("upgradeButton", parkingAppearance.parking.transform, upgrades.ShowUpgradeParkingPanel);
        var offers = Add<OurNewGamesOffer>("OurNewGamesOffer", ui);
        // Two offers for Android, none for iOS.
        Set(offers, "androidOffers", new[] { Offer("Offer 1", offers.transform), Offer("Offer 2", offers.transform) });
        Set(offers, "iosOffers", new NewGameOffer[0]);
        // HUD buttons; the quick upgrades and prestige handlers pass true to their Show methods.
        Buttons(Object("HUD", ui).transform, ("Settings button", settingsPanel.ShowPanel), ("Quick upgrades button", () => quickUpgradesPanel.ShowPanel(true)),
            ("Prestige button", () => prestige.ShowStatePanel(true)), ("Zoom in", cameraSettings.ZoomIn), ("Zoom out", cameraSettings.ZoomOut));
    }

    // The debug panel: its buttons and toggles in Testing/Container, which HideShowButtons hides and shows.
    static void DebugPanel(Testing testing)
    {
        // Every debug control below is created under this container.
        var container = Object("Container", testing.transform).transform;
        testing.hideShowButtonsButtons = Button("Hide buttons", container, testing.HideShowButtons).GetComponent<Button>();
        // Label for the hide/show button, placed on a Text child of that button.
        testing.hideShowButtonsText = Add<Text>("Text", testing.hideShowButtonsButtons.transform);
        testing.hideShowButtonsText.text = "Hide Buttons";
        // Each debug button calls one Testing method; the ones with amounts pass fixed values, for
        // example AddMoney(10000).
        Buttons(container, ("Toggle API", testing.ToggleApi), ("Powerups", testing.Powerups), ("Reset savegame", testing.ResetSavegame),
            ("Add available training", testing.AddAvailableTraining), ("Add day", testing.AddDay), ("Change shifts", testing.ChangeShifts),
            ("Build all stands", testing.BuildAllStands), ("Upgrade stands", testing.UpgradeStands), ("Employ all workers", testing.EmployAllWorkers),
            ("Move top bar", testing.MoveTopBar), ("Add prestige", testing.AddPrestige), ("Add money 10000", () => testing.AddMoney(10000)), // chosen amounts
            ("Subtract money 10000", () => testing.SubtractMoney(10000)), ("Add crystals 100", () => testing.AddCrystals(100)),
            ("Add cars 5", () => testing.AddCars(5)), ("Sell cars 5", () => testing.SellCars(5)), ("Add company points 100", () => testing.AddCompanyPoints(100)),
            ("Time scale 5", () => testing.SetTimeScale(5f)));
        // Each tuple holds a Testing field name, the toggle object name and the handler; the
        // listener drops the toggle's bool and just calls the handler, and Set stores the toggle
        // in the named field.
        foreach (var (field, name, onChange) in new (string, string, UnityAction)[] { ("shorterTimeToggle", "Shorter time", testing.SetShorterTime),
            ("singleTapToggle", "Single tap", testing.SetSingleTap), ("dailyLoginShorterTimeToggle", "Daily login shorter time", testing.DailyLoginShorterTime),
            ("serverErrorToggle", "Server error", testing.SetServerError), ("overUIToggle", "Buttons over UI", testing.ButtonsOverUI) })
        {
            var toggle = Add<Toggle>(name, container);
            toggle.onValueChanged.AddListener(_ => onChange());
            Set(testing, field, toggle);
        }
    }

    /// <summary>
    /// Builds one stand with its appearance and buttons at a line position; the cost grows with the
    /// number. Stand 1 takes 5 s and 1000, while stand 3 takes 30 × 3 = 90 s and 2000 × 3 = 6000.
    /// </summary>
    static void Stand(int number, Vector3 position, BuildOrUpgradeStandPanel panel)
    {
        var stand = Add<Stand>("Stand " + number);
        stand.transform.position = position;
        stand.number = number;
        stand.standName = standNames[number - 1];
        stand.description = "Stanowisko " + number; // chosen
        stand.buildingTimeInSeconds = number == 1 ? 5f : 30f * number; // chosen
        stand.buildingPrice = number == 1 ? 1000 : 2000 * number; // chosen
        stand.durabilityMinAddedAfterUpgrade = 2; // chosen
        stand.clicksToRepair = 5; // chosen
        stand.accuracyAddedAfterUpgrade = 2; // chosen
        // StandAppearance sits on the stand's own object, and the two point at each other.
        var appearance = stand.gameObject.AddComponent<StandAppearance>();
        stand.appearance = appearance;
        appearance.stand = stand;
        appearance.gameObject.AddComponent<Animator>();
        // Each handler captures this stand, so the shared panel opens for the stand whose button
        // was tapped.
        appearance.createStandButton = Button("createStandButton", stand.transform, () => panel.OpenBuildStandPanel(stand));
        appearance.upgradeButton = Button("upgradeButton", stand.transform, () => panel.ShowUpgradePanel(stand));
        appearance.workButton = Button("workButton", stand.transform, stand.TapByPlayer);
        appearance.repairButton = Button("repairButton", stand.transform, stand.Repair);
        appearance.progressbar = Add<StandAndStorehouseProgressbar>("progressbar", stand.transform);
        appearance.workerAnimation = Add<WorkerAnimation>("workerAnimation", stand.transform);
        appearance.workerAnimation.animationName = "work"; // chosen
        appearance.quickButtons = Add<QuickButtons>("quickButtons", stand.transform);
        appearance.quickButtons.stand = stand;
        // Six lamp position objects, named Lamp position 0 to 5, under the stand.
        appearance.lampPositions = Enumerable.Range(0, 6).Select(i => Object("Lamp position " + i, stand.transform)).ToList();
    }

    static Transform[] Waypoints(string name, (int x, int y)[] points)
    {
        var parent = Object(name).transform;
        return points.Select((p, i) =>
        {
            var t = Object(name + " " + i, parent).transform;
            t.position = new Vector3(p.x, p.y, 0f);
            return t;
        }).ToArray();
    }

    /// <summary>
    /// Builds the parking, its appearance, the car prefab and the driving waypoints, all under the
    /// Parking object except ParkingDriver.
    /// </summary>
    static void ParkingLot()
    {
        var parking = Add<Parking>("Parking");
        var appearance = Add<ParkingAppearance>("Appearance", parking.transform);
        parking.appearance = appearance;
        appearance.parking = parking;
        appearance.parkingProgressbar = Add<ParkingProgressbar>("Parking progressbar", parking.transform);
        appearance.parkingProgressbar.gameObject.SetActive(false);
        // The same Cars object serves as the car container for both parking and appearance.
        parking.carsContainer = appearance.carsContainer = Object("Cars", parking.transform);
        // Registered as Prefabs/Car by Prefab, with its sprite renderer and text child added
        // before use.
        var car = Prefab<ParkingCar>("Car");
        car.graphics = car.gameObject.AddComponent<SpriteRenderer>();
        Object("Canvas/Text", car.transform).AddComponent<TMPro.TextMeshProUGUI>();
        parking.carPrefab = car.gameObject;

        // The road from the line to the parking, its 34 spots and the way out, under the ids that RoutesTracer names.
        var driver = Add<ParkingDriver>("ParkingDriver");
        var root = Object("Waypoints", parking.transform).transform;
        // Creates a Waypoint under the Waypoints root, sets its id to the object name and places
        // it at (x, y, 0).
        Waypoint Point(string id, float x, float y)
        {
            var w = Add<Waypoint>(id, root);
            w.id = id;
            w.transform.position = new Vector3(x, y, 0f); // chosen
            return w;
        }
        var ids = new List<string> { "init", "pass", "entrance", "exit", "halfway_exit", "underground",
            "underground_turn_1", "underground_turn_2", "underground_turn_2_0", "underground_turn_2_1", "underground_turn_2_2",
            "underground_turn_3", "underground_turn_4", "underground_turn_5", "underground_turn_5_1", "underground_turn_6", "underground_turn_7" };
        // Adds waypoint00 to waypoint23 after the 17 named ids, 41 waypoints in all.
        ids.AddRange(Enumerable.Range(0, 24).Select(i => "waypoint" + i.ToString("00")));
        // Laid out six to a row: index 7 goes to x = -2 - 1 = -3 and y = 8 + 7 / 6 = 9.
        driver.waypoints = ids.Select((id, i) => Point(id, -2f - i % 6, 8f + i / 6)).ToList();
        // Spots 1 to 34 on a ten-wide grid: spot 34 goes to x = -10 - 4 = -14 and y = 10 + 3 = 13.
        driver.parkingSpots = Enumerable.Range(1, 34).Select(n =>
        {
            var spot = Point("parkingSpot" + n.ToString("00"), -10f - n % 10, 10f + n / 10);
            spot.isParkingSpot = true;
            spot.parkingSpotNumber = n;
            return spot;
        }).ToList();
        // The underground waypoint doubles as a parking spot; number 999 keeps it apart from spots
        // 1 to 34.
        var underground = driver.waypoints.First(w => w.id == "underground");
        underground.isParkingSpot = underground.isUndergroundParkingSpot = true;
        underground.parkingSpotNumber = 999;
        driver.undergroundParkingSpot = underground;
        driver.awayWaypoint = Point("away", -20f, 20f);
    }

    /// <summary>
    /// Builds the powerups controller with its containers, the plane, gnome, kite and roe powerups,
    /// the five-plane group, the clickable animation prefabs and the bonus panels.
    /// </summary>
    static void Powerups()
    {
        var controller = Add<PowerupsController>("PowerupsController");
        // Creates a child of the controller and stores it in the controller field of the given
        // name.
        Transform Container(string field, string name)
        {
            var container = Object(name, controller.transform).transform;
            Set(controller, field, container);
            return container;
        }
        var planes = Container("_planePowerupsContainer", "Planes");
        var gnomes = Container("_gnomePowerupsContainer", "Gnomes");
        var kites = Container("_kitePowerupsContainer", "Kites");
        var roes = Container("_roePowerupsContainer", "Roes");
        foreach (var name in new[] { "_gnomePositionsContainer", "_kitePositionsContainer", "_roePositionsContainer" })
        {
            // Trim drops the leading underscore, so _kitePositionsContainer becomes an object
            // named kitePositionsContainer with three positions.
            var positions = Container(name, name.Trim('_'));
            for (int i = 0; i < 3; i++) Object("Position " + i, positions); // chosen
        }
        // Each powerup gets its id as both object name and powerupId, plus the shared timing
        // fields set by name.
        T Powerup<T>(string id, Transform parent) where T : DefaultPowerup
        {
            var powerup = Add<T>(id, parent);
            powerup.powerupId = id;
            Set(powerup, "displayDuration", 10); // chosen
            Set(powerup, "frequencyMin", 60); // chosen
            Set(powerup, "frequencyMax", 120); // chosen
            return powerup;
        }
        Set(Powerup<PlanePowerup>("plane", planes), "_bonusMultiplier", 1); // chosen
        var fast = Powerup<PlanePowerup>("fast plane", planes); // the last plane is the super plane
        Set(fast, "_bonusMultiplier", 3); // chosen
        Set(fast, "_isFastPlane", true);
        Set(Powerup<GnomePowerup>("gnome", gnomes), "_bonusCrystals", 5); // chosen
        // Three kites, kite 1 to kite 3, one per type; HigherTapPower gets factor 2, the other two
        // 0.8.
        var kiteTypes = new[] { KitePowerupType.CheaperBuildingsUpgrade, KitePowerupType.CheaperRawMaterials, KitePowerupType.HigherTapPower };
        for (int i = 0; i < 3; i++)
        {
            var kite = Powerup<KitePowerup>("kite " + (i + 1), kites);
            kite.kitePowerupType = kiteTypes[i];
            kite.duration = 60; // chosen
            kite.bonusFactor = kiteTypes[i] == KitePowerupType.HigherTapPower ? 2f : 0.8f; // chosen
        }
        // Four roes, one per type; MoreExpensiveCars gets factor 1.5, the other three 0.8.
        var roeTypes = new[] { RoePowerupType.FasterCarsProduction, RoePowerupType.FasterCarsSelling, RoePowerupType.MoreExpensiveCars, RoePowerupType.InstantSellCars };
        for (int i = 0; i < roeTypes.Length; i++)
        {
            var roe = Powerup<RoePowerup>("roe " + (i + 1), roes);
            roe.roePowerupType = roeTypes[i];
            roe.duration = 60; // chosen
            roe.bonusFactor = roeTypes[i] == RoePowerupType.MoreExpensiveCars ? 1.5f : 0.8f; // chosen
        }
        var many = Object("Many planes", controller.transform).transform;
        // Five planes marked as one of many, with frequencies 0 to 2 instead of 60 to 120,
        // starting inactive and stored as the manyPlanes list.
        Set(controller, "manyPlanes", Enumerable.Range(1, 5).Select(i =>
        {
            var plane = Powerup<PlanePowerup>("many planes " + i, many);
            plane.isOneOfManyPlanes = true;
            Set(plane, "frequencyMin", 0); // chosen
            Set(plane, "frequencyMax", 2); // chosen
            plane.gameObject.SetActive(false);
            return plane;
        }).ToList());
        foreach (var name in new[] { "Plane", "Fast plane", "Gnome", "Kite", "Roe" })
        {
            // Each clickable animation is a prefab registered under Animations/ plus its name, for
            // example Animations/Gnome.
            var animation = Prefab<PowerupClickable>(name, "Animations/" + name);
            animation.gameObject.AddComponent<SpriteRenderer>();
            animation.gameObject.AddComponent<Animator>();
            Object("Crystal", animation.transform);
            UnityEditor.Events.UnityEventTools.AddPersistentListener(animation.gameObject.AddComponent<Button>().onClick, animation.Click); // kept by each clone
        }
        var bonuses = Add<PowerupBonuses>("PowerupBonuses");
        bonuses.kitePanel = Button("Kite bonus", bonuses.transform, bonuses.ShowKiteInformationPanel);
        bonuses.roePanel = Button("Roe bonus", bonuses.transform, bonuses.ShowRoeInformationPanel);
        foreach (var panel in new[] { bonuses.kitePanel, bonuses.roePanel }) panel.SetActive(false); // shown while a bonus lasts
    }

    /// <summary>
    /// Creates one button per pair under parent and returns their Button components in the order
    /// given.
    /// </summary>
    static List<Button> Buttons(Transform parent, params (string name, UnityAction onClick)[] buttons) =>
        buttons.Select(b => Button(b.name, parent, b.onClick).GetComponent<Button>()).ToList();

    /// <summary>
    /// Creates an inactive offer whose offerID matches its object name; tapping it calls
    /// ClickOnOffer.
    /// </summary>
    static NewGameOffer Offer(string id, Transform parent)
    {
        var offer = Add<NewGameOffer>(id, parent);
        offer.offerID = id;
        offer.offerHyperLink = "https://backend.example/" + id.Replace(' ', '-'); // chosen
        offer.gameObject.AddComponent<Button>().onClick.AddListener(offer.ClickOnOffer);
        offer.gameObject.SetActive(false);
        return offer;
    }

    // A panel prefab whose rows under container the code walks: rows named 0, 1, ...
    static Transform Rows(string panel, string container, int count)
    {
        // The panel path is prefixed with Sprites/Panels/; for example, Rows("Daily login/Panel
        // container", "Rewards", 6) looks up rows 0 to 5 under Rewards.
        var rows = ((GameObject)Resources.Load("Sprites/Panels/" + panel)).transform.Find(container);
        for (int i = 0; i < count; i++) rows.Find(i.ToString());
        return rows;
    }

    // A prefab: an asset outside the scene that code instantiates.
    static T Prefab<T>(string name, string path = null) where T : Component
    {
        // Without a path the asset is registered as Prefabs/ plus its name; for example,
        // Prefab<ParkingCar>("Car") goes to Prefabs/Car.
        var go = new GameObject(name);
        Resources.Register(path ?? "Prefabs/" + name, go);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Looks up an instance field by name, public or not, and sets it; if GetField finds no such
    /// field it returns null and the call throws.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).SetValue(target, value);
}
