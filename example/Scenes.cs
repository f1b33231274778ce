/*
 * Builds each scene the game's scripts load as a tree of GameObjects, adds the game's components
 * and fills in the public fields and arrays those scripts read. Program hands Build to
 * Engine.buildScene. Build dispatches on the scene name to one builder, and the four track names
 * share one layout. Each builder is a long run of calls to small helpers: Obj makes, parents and
 * activates an object; Panel also records it in the shared panels list; Cars makes one inactive
 * car per entry in CarKeys. Some lines must keep their order, because later steps look up or reuse
 * objects that earlier steps made.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code each scene that the game's scripts load, with the objects and the wiring that
/// their fields and calls need. No art: an empty object stands where a model would be.
/// </summary>
public static class Scenes {
    /// <summary>The car keys in CarSelect's order; a car is owned where "isb" + key is set.</summary>
    public static readonly string[] CarKeys = {
        "ZAZ965", "ZAZ968", "UAZ3741", "AZLK412", "VAZ1111", "VAZ2101", "VAZ2102", "VAZ2103",
        "VAZ2104", "VAZ2105", "VAZ2106", "VAZ2107", "VAZ2108", "VAZ2109", "VAZ21099", "AZLK2141",
        "GAZ24", "GAZ21", "LADAPriora", "VAZ2110", "VAZ2114", "VAZ2115", "GAZ3102" };

    /// <summary>The loaded scene's panels, for the host's show command.</summary>
    public static readonly List<GameObject> panels = new List<GameObject>();

    public static void Build(string scene) {
        // Clearing first means show lists only the panels of the scene now being built; without
        // it, the panels of every earlier load would pile up in the list.
        panels.Clear();
        switch (scene) {
            case "Intro": Obj("Intro").AddComponent<Intro>(); break;
            case "Garage": Garage(); break;
            // All four track names get the identical Track layout; nothing below varies by name.
            case "WorldScene": case "DriftTrack2": case "Desert3": case "Winter4": Track(); break;
            case "Parking": Parking(); break;
            // An unknown name throws rather than giving an empty scene.
            default: throw new ArgumentException("No scene " + scene);
        }
    }

    static void Garage() {
        Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
        GameObject cam = Camera();
        // Disabled only in the garage; Track and Parking leave the CarCameras that Camera adds
        // enabled.
        cam.GetComponent<CarCameras>().enabled = false;
        GameObject ui = Obj("UI Root");
        ui.AddComponent<UIRoot>();

        GameObject m = Obj("Menu");
        Menu menu = m.AddComponent<Menu>();
        CarSelect shop = m.AddComponent<CarSelect>();
        m.AddComponent<OnlineManager>();
        // podpis must share Menu's object, because its reward callback fetches Menu with
        // GetComponent on its own object to reactivate adTimer.
        m.AddComponent<podpis>().url = "https://vk.com/garagegame";

        menu.cam = cam;
        menu.camPos = new Transform[9];
        // Nine positions spaced 3 apart along x, from -12 at i = 0 to 3 * 8 - 12 = 12 at i = 8,
        // all at height 1.5 and z -6.
        for (int i = 0; i < 9; i++) {
            menu.camPos[i] = Obj("CamPos" + i).transform;
            menu.camPos[i].position = new Vector3(3 * i - 12, 1.5f, -6);
        }
        menu.music = Obj("Music").AddComponent<AudioSource>();

        menu.mainMenu = Panel("MainMenu", ui, true);
        // Index 0, MainScroll, is shared: the car shop's menu pair below reuses it as its second
        // entry.
        menu.scrolMenu = new[] { Panel("MainScroll", menu.mainMenu, true), Panel("GarageBar", menu.mainMenu, true), Panel("CarView", menu.mainMenu, false) };
        menu.VK = Obj("VKButton", menu.mainMenu);
        menu.advert = Obj("AdvertButton", menu.mainMenu);
        // AdTimer starts inactive and holds the same VK and advert objects as Menu; podpis turns
        // it on again after a paid advert.
        menu.adTimer = Obj("AdTimer", menu.mainMenu, false);
        menu.adTimer.AddComponent<UILabel>();
        AdTimer adTimer = menu.adTimer.AddComponent<AdTimer>();
        adTimer.VK = menu.VK;
        adTimer.advert = menu.advert;

        menu.settings = Panel("Settings", ui, false);
        menu.language = SpriteButton("LanguageButton", menu.settings);
        menu.sound = SpriteButton("SoundButton", menu.settings);
        menu.speedometer = SpriteButton("SpeedometerButton", menu.settings);
        menu.aboutMe = Panel("AboutMe", ui, false);

        menu.paintMenu = Panel("PaintMenu", ui, false);
        menu.bodyPaintMenu = Panel("BodyPaint", menu.paintMenu, true);
        menu.wheelPainMenu = Panel("WheelPaint", menu.paintMenu, false);
        menu.windowPaintMenu = Panel("WindowPaint", menu.paintMenu, false);

        menu.myCarSelectMenu = Panel("TuningMenu", ui, false);
        menu.spoilerMenu = Panel("SpoilerMenu", menu.myCarSelectMenu, false);
        menu.rimsMenu = Panel("RimsMenu", menu.myCarSelectMenu, false);
        // Three rim sets of four wheels each, named RimSet0Wheel0 through RimSet2Wheel3, all
        // hidden at first.
        MasivVMasive rimSets = Obj("RimSets", menu.rimsMenu).AddComponent<MasivVMasive>();
        rimSets.w = new MasivVMasive.RimSet[3];
        for (int i = 0; i < 3; i++) {
            rimSets.w[i] = new MasivVMasive.RimSet { q = Parts(rimSets.gameObject, "RimSet" + i + "Wheel", 4) };
            foreach (GameObject wheel in rimSets.w[i].q) wheel.SetActive(false);
        }
        menu.vozduhMenu = Panel("VozduhMenu", menu.myCarSelectMenu, false);
        menu.glushakMenu = Panel("GlushakMenu", menu.myCarSelectMenu, false);
        menu.clearanceMenu = Panel("ClearanceMenu", menu.myCarSelectMenu, false);
        menu.camberMenu = Panel("CamberMenu", menu.myCarSelectMenu, false);
        menu.tireMenu = Panel("TireMenu", menu.myCarSelectMenu, false);

        menu.profileMenu = Panel("Profile", ui, false);
        // The label array follows the names below, index for index: best then total score, for
        // each of four modes in turn.
        menu.scores = new UILabel[8];
        string[] scores = { "BestScore", "TotalScore", "BestScoreBeskon", "TotalScoreBeskon", "BestScoreSD", "TotalScoreSD", "BestScoreDPT", "TotalScoreDPT" };
        for (int i = 0; i < 8; i++) menu.scores[i] = Label(scores[i], menu.profileMenu);

        menu.worldMenu = Panel("WorldMenu", ui, false);
        menu.menuBotSingle = Panel("BotsOrSingle", menu.worldMenu, true);
        menu.menuRegimov = Panel("Modes", menu.worldMenu, false);
        menu.menuBotov = Panel("BotDifficulty", menu.worldMenu, false);
        menu.menuKart = Panel("Tracks", menu.worldMenu, false);
        menu.map = Obj("Map", menu.menuKart);
        Obj("MapPicture", menu.map).AddComponent<UITexture>();
        Label("MapName", menu.map);
        Obj("MapFrame", menu.map).AddComponent<UISprite>();
        menu.lockedMap = Obj("Locked", menu.menuKart, false);
        Label("LockedText", menu.lockedMap);
        menu.start = Obj("StartButton", menu.menuKart);
        // buttons[0] is the track-minus button and buttons[1] the track-plus button.
        menu.buttons = new[] { Obj("TrackMinus", menu.menuKart).AddComponent<UIButton>(), Obj("TrackPlus", menu.menuKart).AddComponent<UIButton>() };
        menu.buttons[0].isEnabled = false;

        GameObject carShop = Panel("CarShop", ui, false);
        // The shop's menu pair is its own CarShop panel and the garage's MainScroll panel.
        shop.menu = new[] { carShop, menu.scrolMenu[0] };
        shop.cubemap = new Cubemap();
        shop.carInfo = new[] { Label("CarName", carShop), Label("CarPrice", carShop), Label("Balance", carShop) };
        shop.progresBars = new UISlider[3];
        for (int i = 0; i < 3; i++) shop.progresBars[i] = Obj("Bar" + i, carShop).AddComponent<UISlider>();
        shop.buttons = new[] { Obj("SelectButton", carShop), Obj("BuyButton", carShop), Obj("TooDear", carShop) };
        shop.carPlus = Obj("CarPlus", carShop);
        shop.carMinus = Obj("CarMinus", carShop);
        shop.vibrana = Label("Chosen", carShop);
        // Garage cars get no driving parts and no path.
        shop.cars = Cars(false, null);
        // One ownership flag per car key, all false, and one prefs key each in the same order;
        // index 0, for example, is "isbZAZ965".
        shop.buyingCars = new bool[CarKeys.Length];
        shop.toBoolPrefs = Array.ConvertAll(CarKeys, key => "isb" + key);
    }

    static void Track() {
        Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
        Camera();
        GameObject ui = Obj("UI Root");
        ui.AddComponent<UIRoot>();
        ui.AddComponent<AspectRatioUI>();
        // Made before Spawner runs, because Spawner finds it with FindObjectOfType instead of
        // taking it as an argument.
        Skidmarks skidmarks = Obj("Skidmarks").AddComponent<Skidmarks>();

        GameObject path = Obj("Path");
        path.AddComponent<PathScript>();
        // The four waypoints sit as children of Path, forming a diamond centred on (60, 60) with
        // corners 60 away along x or z.
        Place(Obj("Waypoint0", path), 0, 60);
        Place(Obj("Waypoint1", path), 60, 120);
        Place(Obj("Waypoint2", path), 120, 60);
        Place(Obj("Waypoint3", path), 60, 0);
        Obj("BrakeSector").AddComponent<BrakeSector>().maxSpeed = 60;

        // Track cars get driving parts, and the AI drives along Path.
        CarSpawner spawner = Spawner(ui, Cars(true, path.transform));
        // Three AI start points, at (-4, -8), (4, -8) and (0, -16).
        spawner.AIStartPoints = new[] { Place(Obj("AIStart0"), -4, -8), Place(Obj("AIStart1"), 4, -8), Place(Obj("AIStart2"), 0, -16) };
        spawner.finishMenu = Panel("FinishMenu", ui, false);
        spawner.x2 = Obj("X2Button", spawner.finishMenu);
        spawner.watchHelp = Panel("VideoHelp", spawner.finishMenu, false);
        spawner.resultsMenu = Panel("Results", spawner.finishMenu, false);
        spawner.myPlace = Label("Place", spawner.resultsMenu);
        spawner.myMoney = Label("Prize", spawner.resultsMenu);

        GameObject checkpoint = Obj("Checkpoint");
        // One Checkpoint object carries both GameArcadeManager and OnlineGameManager, and
        // game.point is that object itself.
        GameArcadeManager game = checkpoint.AddComponent<GameArcadeManager>();
        checkpoint.AddComponent<OnlineGameManager>();
        spawner.arcader = game;
        game.point = checkpoint;
        game.skdm = skidmarks;
        game.inOrder = true;
        game.spawns = new GameObject[4];
        // Spawns at x = 0, 20, 40 and 60, all at z = 30.
        for (int i = 0; i < 4; i++) game.spawns[i] = Place(Obj("Spawn" + i), 20 * i, 30).gameObject;
        game.skyboxMaterials = new[] { new Material { name = "Day" }, new Material { name = "Evening" } };
        game.waypointsys = Obj("WaypointArrow", null, false);
        // The index order matters to uiComp's readers: 0 PointsHUD, 1 TimerHUD, 2 DriftHUD, 3
        // StarsHUD, 4 FinishButton, 5 PauseButton, 6 SpeedHUD. Indices 2 to 4 start hidden.
        game.uiComp = Children(ui, "PointsHUD", "TimerHUD", "DriftHUD", "StarsHUD", "FinishButton", "PauseButton", "SpeedHUD");
        game.uiComp[2].SetActive(false);
        game.uiComp[3].SetActive(false);
        game.uiComp[4].SetActive(false);
        game.points = Label("Points", game.uiComp[0]);
        game.myLabel = Label("Timer", game.uiComp[1]);
        // The five stars are children of StarsHUD, uiComp[3], and start hidden.
        game.stars = Children(game.uiComp[3], "Star1", "Star2", "Star3", "Star4", "Star5");
        foreach (GameObject star in game.stars) star.SetActive(false);
        game.bonusMenu = Panel("BonusMenu", ui, false);
        game.menu = Panel("ResultMenu", ui, false);
        game.myPoints = Label("ResultPoints", game.menu);
        game.myMoney = Label("ResultMoney", game.menu);
        game.myBestScore = Label("BestScore", game.menu);
        game.ulucshen = Obj("NewBest", game.menu, false);

        game.controller = Obj("Controls", ui);
        // btns[0] is the tilt control set and btns[1] the button control set.
        game.controller.AddComponent<ControllerType>().btns = Children(game.controller, "TiltControls", "ButtonControls");

        GameObject coin = Obj("Coin");
        // EXPoints[0] is the coin object in the world and EXPoints[1] the coin HUD panel, which
        // holds the coin labels and markers below.
        game.EXPoints = new[] { coin, Panel("CoinHUD", ui, true) };
        ExtraMoneyPoint extra = coin.AddComponent<ExtraMoneyPoint>();
        extra.GameAM = checkpoint;
        extra.ExMoneyPoint = coin;
        // The coin's parking spot, far off the track at (0, 0, -500).
        extra.zeropos = Place(Obj("CoinPark"), 0, -500).gameObject;
        extra.ExMoneySpawns = new GameObject[3];
        // Coin spawns at x = 10, 40 and 70, all at z = 90.
        for (int i = 0; i < 3; i++) extra.ExMoneySpawns[i] = Place(Obj("CoinSpawn" + i), 30 * i + 10, 90).gameObject;
        extra.ExMoneyRezult = Label("CoinMoney", game.EXPoints[1]);
        extra.EXMoneyPlus = Label("CoinPlus", game.EXPoints[1]);
        extra.ExMoneyUI = Panel("CoinTimer", game.EXPoints[1], false);
        extra.EXMTimer = Label("CoinCountdown", extra.ExMoneyUI);
        extra.ExMoneyPrank = Label("CoinWarning", extra.ExMoneyUI);
        // Five hidden markers, given to waypoint1 through waypoint5 in order.
        GameObject[] markers = Children(game.EXPoints[1], "CoinMarker1", "CoinMarker2", "CoinMarker3", "CoinMarker4", "CoinMarker5");
        foreach (GameObject marker in markers) marker.SetActive(false);
        extra.waypoint1 = markers[0];
        extra.waypoint2 = markers[1];
        extra.waypoint3 = markers[2];
        extra.waypoint4 = markers[3];
        extra.waypoint5 = markers[4];

        QualityControl quality = Obj("Lights").AddComponent<QualityControl>();
        // Two lamps under the Lights object, both hidden at first.
        quality.light = Children(quality.gameObject, "Lamp1", "Lamp2");
        foreach (GameObject lamp in quality.light) lamp.SetActive(false);
        quality.colorLow = 128;
        quality.colorHigh = 200;
        quality.dereviaSved = new Material { name = "Trees" };
    }

    static void Parking() {
        Camera();
        GameObject ui = Obj("UI Root");
        ui.AddComponent<UIRoot>();
        // This Path object gets no waypoints and no PathScript, but the cars still receive its
        // transform as pathGroup.
        GameObject[] cars = Cars(true, Obj("Path").transform);
        // Only parking cars get a ColliderDetector.
        foreach (GameObject car in cars) car.AddComponent<ColliderDetector>();
        // An empty array rather than null, so the parking scene has no AI start points.
        Spawner(ui, cars).AIStartPoints = new Transform[0];
        // A wall at (0, 0, 40) with a 40 by 3 by 1 collider, tagged with the exact string
        // "LevelColision".
        GameObject wall = Place(Obj("Wall"), 0, 40).gameObject;
        wall.tag = "LevelColision";
        wall.AddComponent<Collider>().size = new Vector3(40, 3, 1);

        GameObject marker = Obj("Marker");
        Point level = marker.AddComponent<Point>();
        level.point = marker;
        level.spawnPoints = new GameObject[4];
        // Marker spawns step by 10 on both axes: (0, 20), (10, 30), (20, 40) and (30, 50).
        for (int i = 0; i < 4; i++) level.spawnPoints[i] = Place(Obj("MarkerSpawn" + i), 10 * i, 20 + 10 * i).gameObject;
        // The order of level.menu matters: 0 is the HUD holding the timer and points labels, 1 is
        // the result panel holding the money, time and outcome labels, 2 is the pause button and 3
        // holds the stars.
        level.menu = new[] { Panel("LevelHUD", ui, true), Panel("LevelResult", ui, false), Panel("PauseButton", ui, true), Panel("LevelStars", ui, false) };
        level.stars = Children(level.menu[3], "Star1", "Star2", "Star3", "Star4", "Star5");
        foreach (GameObject star in level.stars) star.SetActive(false);
        level.moneyRandomCoef = new[] { 100, 200, 300, 400, 500, 600 };
        level.timer = Label("Timer", level.menu[0]);
        level.points = Label("Points", level.menu[0]);
        level.money = Label("Money", level.menu[1]);
        level.myTime = Label("TimeLeft", level.menu[1]);
        level.complite = Label("Outcome", level.menu[1]);
        level.myTimer = 60;
        level.myLevel = "parking1stars";
        level.complete = "parking1complete";
        // loadLevel names this same scene.
        level.loadLevel = "Parking";
        level.time1 = 10;
        level.time2 = 20;
        level.time3 = 30;
        level.time4 = 40;
        level.time5 = 50;
        // Both counts start at 3.
        level.pointCount = level.maxPointCount = 3;
    }

    /// <summary>The spawner of the player's car, with the touch controls it hands the car.</summary>
    static CarSpawner Spawner(GameObject ui, GameObject[] cars) {
        CarSpawner spawner = Obj("CarSpawner").AddComponent<CarSpawner>();
        spawner.cars = cars;
        spawner.cubemap = new Cubemap();
        spawner.fallBelow = -20;
        spawner.speedLabel = Label("Speed", ui);
        // This returns the Skidmarks that Track made earlier. Parking makes none, so there it
        // depends on what this lookup returns when nothing matches.
        spawner.setSkidmarks = UnityEngine.Object.FindObjectOfType<Skidmarks>();
        GameObject touch = Obj("Touch", ui);
        spawner.setTouchThrottle = Obj("TouchThrottle", touch).AddComponent<GUITexture>();
        spawner.setTouchBrake = Obj("TouchBrake", touch).AddComponent<GUITexture>();
        spawner.setTouchHandbrake = Obj("TouchHandbrake", touch).AddComponent<GUITexture>();
        spawner.setTouchLeft = Obj("TouchLeft", touch).AddComponent<GUITexture>();
        spawner.setTouchRight = Obj("TouchRight", touch).AddComponent<GUITexture>();
        spawner.setAxThrottle = Obj("TiltThrottle", touch).AddComponent<GUITexture>();
        spawner.setAxBrake = Obj("TiltBrake", touch).AddComponent<GUITexture>();
        spawner.setAxHandbrake = Obj("TiltHandbrake", touch).AddComponent<GUITexture>();
        return spawner;
    }

    /// <summary>
    /// The 23 cars, inactive until the car choice shows them, each with its tuning parts: three
    /// spoilers, three sets of four rims, two air intakes and two exhausts, and its neon off. On a
    /// track a car also drives: rigidbody, drivetrain, controls, an AI driver on the path and a
    /// body collider tagged carBody.
    /// </summary>
    static GameObject[] Cars(bool track, Transform path) {
        GameObject[] cars = new GameObject[CarKeys.Length];
        for (int c = 0; c < cars.Length; c++) {
            string key = CarKeys[c];
            // Each car is a root object, inactive from the start, named by its key.
            GameObject car = cars[c] = Obj(key, null, false);
            car.AddComponent<CarDynamics>();
            car.AddComponent<Axles>();
            // Spoilers, intakes and exhausts hang on the body child, and the rims on the car
            // itself.
            GameObject body = Obj(key + "Body", car);
            CarTuningLoad tuning = car.AddComponent<CarTuningLoad>();
            tuning.body = body;
            tuning.minClearance = 0.1f;
            tuning.maxClearance = 0.3f;
            tuning.obscuredSpoilers = key + "Spoiler";
            tuning.obscuredRims = key + "Rims";
            tuning.obscuredVozduh = key + "Vozduh";
            tuning.obscuredGlushak = key + "Glushak";
            tuning.obscuredClearance = key + "Clearance";
            tuning.obscuredCamberFront = key + "CamberFront";
            tuning.obscuredCamberRear = key + "CamberRear";
            tuning.obscuredNeon = key + "Neon";
            tuning.spoilers = Parts(body, "Spoiler", 3);
            // Twelve rims, four for each of the three rim sets, named Rim0 to Rim11.
            tuning.rims = Parts(car, "Rim", 12);
            tuning.vozduh = Parts(body, "Vozduh", 2);
            tuning.glushak = Parts(body, "Glushak", 2);
            // Keys fills the bought array with false flags and returns names such as
            // "ZAZ965Spoiler0Bought".
            tuning.sendToBuyingSpoilersPrefs = Keys(key + "Spoiler", 3, out tuning.buyingSpoiler);
            tuning.sendToBuyingRimsPrefs = Keys(key + "Rims", 3, out tuning.buyingRims);
            tuning.sendToBuyingVozduhPrefs = Keys(key + "Vozduh", 2, out tuning.buyingVozduh);
            tuning.sendToBuyingGlushakPrefs = Keys(key + "Glushak", 2, out tuning.buyingGlushak);
            tuning.neon = Obj("Neon", car).AddComponent<Projector>();
            tuning.neon.enabled = false;
            tuning.neon.material = new Material { name = key + "Neon" };
            tuning.materials = new[] { new Material { name = key + "Paint" } };
            // Garage cars stop here.
            if (!track) continue;
            car.AddComponent<Rigidbody>();
            car.AddComponent<Drivetrain>();
            car.AddComponent<MobileCarController>();
            car.AddComponent<MobileArrowCarController>();
            car.AddComponent<AICarController>().pathGroup = path;
            body.tag = "carBody";
            // Only the body's collider carries the carBody tag, sized 2 wide, 1.5 high and 4.5
            // long.
            body.AddComponent<Collider>().size = new Vector3(2, 1.5f, 4.5f);
        }
        return cars;
    }

    static GameObject Camera() {
        GameObject cam = Obj("Camera");
        // The MainCamera tag lets the scripts find this camera by tag.
        cam.tag = "MainCamera";
        cam.AddComponent<UnityEngine.Camera>();
        cam.AddComponent<CarCameras>();
        return cam;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true) {
        GameObject go = new GameObject(name);
        // The parent is set before SetActive, so an object made under an inactive panel is hidden
        // in the hierarchy even when its own flag is true.
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject Panel(string name, GameObject parent, bool active) {
        GameObject panel = Obj(name, parent, active);
        // Only objects made through Panel are listed for show; the other objects are not.
        panels.Add(panel);
        return panel;
    }

    static UILabel Label(string name, GameObject parent) { return Obj(name, parent).AddComponent<UILabel>(); }

    /// <summary>A button with its picture on a child, as the settings buttons are.</summary>
    static GameObject SpriteButton(string name, GameObject parent) {
        GameObject button = Obj(name, parent);
        button.AddComponent<UIButton>();
        Obj(name + "Icon", button).AddComponent<UISprite>();
        return button;
    }

    static GameObject[] Children(GameObject parent, params string[] names) {
        // Children are created in the order of the names, so array indices match the argument
        // order.
        return Array.ConvertAll(names, name => Obj(name, parent));
    }

    static GameObject[] Parts(GameObject parent, string kind, int count) {
        GameObject[] parts = new GameObject[count];
        // Names are the kind followed by an index from 0, as in Spoiler0, Spoiler1 and Spoiler2.
        for (int i = 0; i < count; i++) parts[i] = Obj(kind + i, parent);
        return parts;
    }

    static string[] Keys(string prefix, int count, out bool[] bought) {
        bought = new bool[count];
        string[] keys = new string[count];
        // Each key is the prefix, then the index, then "Bought"; for example "VAZ2101Rims2Bought".
        for (int i = 0; i < count; i++) keys[i] = prefix + i + "Bought";
        return keys;
    }

    static Transform Place(GameObject go, float x, float z) {
        // Height is always 0. The transform is returned so calls can sit inside array
        // initializers.
        go.transform.position = new Vector3(x, 0, z);
        return go.transform;
    }
}
