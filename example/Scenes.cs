// The start's scene files written as code: builds each scene's objects the way Unity's scene loader would, with
// serialized references set and blank placeholder art.
using System.Collections.Generic;
using JalvoVio;
using PlayFab.UUnit;
using RenbeTix;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Scenes
{
    /// <summary>
    /// Maps each scene path to the method that builds its objects; the options, store and offers
    /// scenes get only one empty object named after the scene.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene("Scenes/GameScene", BuildGameScene);
        EngineHost.RegisterScene("Scenes/StartGameScene", BuildStartGameScene);
        EngineHost.RegisterScene("Scenes/LevelCompleteScene", BuildLevelCompleteScene);
        EngineHost.RegisterScene("Scenes/OptionsScene", () => new GameObject("Options"));
        EngineHost.RegisterScene("Scenes/StoreScene", () => new GameObject("Store"));
        EngineHost.RegisterScene("Scenes/OffersScene", () => new GameObject("Offers"));
        EngineHost.RegisterScene("Scenes/DebugRankingScene", BuildDebugRankingScene);
    }

    /// <summary>
    /// Creates a named object, parents it when a parent is given, then sets its active state.
    /// Passing false hides it and all its children from the start, and with no parent it sits at
    /// the scene root.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    // Adds a component and sets its serialized fields from name/value pairs.
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        // Reads the pairs two at a time, index i as the field name and i + 1 as its value, so
        // ("duration", 2f) becomes one SetField call with "duration" and 2. An empty list leaves
        // the new component as added.
        for (int i = 0; i < fields.Length; i += 2) EngineHost.SetField(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    public static Text Label(string name, GameObject parent) { return Obj(name, parent).AddComponent<Text>(); }

    /// <summary>
    /// Placeholder art: a 2 by 2 texture that differs from the others only by its name.
    /// </summary>
    public static Texture2D Blank(string name) { return new Texture2D(2, 2) { name = name }; }

    /// <summary>
    /// Looks the shader up by name with Shader.Find and wraps it in a new named material.
    /// </summary>
    public static Material Mat(string name, string shader) { return new Material(Shader.Find(shader)) { name = name }; }

    public static MeshRenderer Quad(string name, GameObject parent, Material material)
    {
        // The quad is only a MeshRenderer with the material assigned as shared; no mesh is added.
        MeshRenderer renderer = Obj(name, parent).AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
        return renderer;
    }

    /// <summary>
    /// Two keys at times 0 and 1, so Curve(0.2f, 1) runs from 0.2 at the start to 1 at the end, and
    /// Curve(0, 0) stays flat at zero.
    /// </summary>
    static AnimationCurve Curve(float start, float end) { return new AnimationCurve(new Keyframe(0, start), new Keyframe(1, end)); }

    /// <summary>
    /// The order used for WorldOrder and for every per-world list built below, so index 0 is
    /// NewYork in each of them.
    /// </summary>
    static readonly WorldType[] worlds = { WorldType.NewYork, WorldType.SinCity, WorldType.Psychodelic };

    /// <summary>
    /// Calls make once per world in the order above, giving a three-item list whose entries line up
    /// with WorldOrder.
    /// </summary>
    static List<T> PerWorld<T>(System.Func<WorldType, T> make)
    {
        List<T> list = new List<T>();
        foreach (WorldType w in worlds) list.Add(make(w));
        return list;
    }

    static void BuildGameScene()
    {
        Obj("PrefsReset").AddComponent<AwakePrefsReset>();
        GameObject configs = Obj("WorldConfigs");
        // WorldOrder gets a new list copied from the array, so changes to its list leave the array
        // untouched.
        WorldOrder worldOrder = Add<WorldOrder>(configs, "worlds", new List<WorldType>(worlds));
        // Builds one texture set from a base name: Logo("Universal") gives textures named
        // UniversalNeon, Universal and UniversalNeon2.
        LogoTexturePair Logo(string n) { return new LogoTexturePair { neonLogo = Blank(n + "Neon"), vectorLogo = Blank(n), alternativeNeonLogos = new Texture[] { Blank(n + "Neon2") } }; }
        // Each world gets one logo set named after it, such as NewYorkLogoNeon, one
        // semi-transparent color and one country-keyed easter-egg billboard. The shared universal
        // and event logos and a transparent texture follow.
        BillboardSystem billboards = Add<BillboardSystem>(configs, "worldMarketings", PerWorld(w => new WorldMarketing { worldType = w,
                logoTexturePairs = new List<LogoTexturePair> { Logo(w + "Logo") }, colors = new List<Color> { new Color(1, 0.2f, 0.6f, 0.5f) },
                easterEggs = new List<EasterEggBillboard> { new EasterEggBillboard { countryCode = "PL", logoTexturePairs = Logo("EasterEgg") } } }),
            "universalLogos", new List<LogoTexturePair> { Logo("Universal") }, "eventLogos", new List<LogoTexturePair> { Logo("Event") },
            "transparentTexture", Blank("Transparent"), "worldOrder", worldOrder);
        // Traffic and weather entries carry only their world, one entry per world.
        TrafficContainer traffic = Add<TrafficContainer>(configs, "worldTraffics", PerWorld(w => new TrafficContainer.WorldTraffic { worldType = w }));
        WeatherManager weather = Add<WeatherManager>(configs, "worldWeathers", PerWorld(w => new WeatherManager.WorldWeather { worldType = w }));
        // Receives the same four components created just above rather than new ones.
        Add<WorldDependentsCohesion>(configs, "worldOrder", worldOrder, "billboardSystem", billboards, "trafficContainer", traffic, "weatherManager", weather);
        Add<ArrowsConfig>(configs, "arrowsConfig", PerWorld(w => new ArrowsConfig.ConfigStruct { worldType = w }).ToArray());
        // Kept inactive under WorldConfigs so it serves only as the car prefab reference in the
        // car config.
        GameObject taxi = Obj("Taxi", configs, false);
        // Only NewYork has a car entry, mapping the Taxi object to one body material.
        configs.AddComponent<CarConfig>().tafficConfig = new[] { new CarConfig.ConfigStruct { worldType = WorldType.NewYork,
            materialMapper = new[] { new CarConfig.CarMaterialMapper { carPrefab = taxi, material1 = Mat("TaxiBody", "Standard") } } } };
        ParticleColorConfig particleColors = configs.AddComponent<ParticleColorConfig>();
        // Picks the particle color per world: NewYork white, SinCity (1, 0, 0.5) and Psychodelic
        // (0, 1, 1).
        particleColors.config = PerWorld(w => new ParticleColorConfig.VarConfig { worldType = w, color = w == WorldType.NewYork ? Color.white : w == WorldType.SinCity ? new Color(1, 0, 0.5f) : new Color(0, 1, 1) });
        PsychodelicConfig psychodelic = Add<PsychodelicConfig>(configs, "colors", new[] { Color.white, Color.black }, "duration", 2f, "buildingOffsetSpeed", new Vector2(0.1f, 0.05f));
        Add<WorldEffectsManager>(configs, "worldOrder", worldOrder, "particleColorConfig", particleColors, "psychodelicConfig", psychodelic);
        TweakSinCity tweak = configs.AddComponent<TweakSinCity>();
        // Two tweak entries: one for shaderNamePart ALL with Bright set to 1, and one for Building
        // with default values.
        tweak.config = new List<TweakSinCity.Vars> { new TweakSinCity.Vars { shaderNamePart = "ALL", Bright = 1 }, new TweakSinCity.Vars { shaderNamePart = "Building" } };

        GameObject player = Obj("Player");
        player.AddComponent<PlayerSpeedManager>();
        GameObject cameraObject = Obj("MainCamera");
        // Places the main camera 3 up and 6 back from the origin.
        cameraObject.transform.position = new Vector3(0, 3, -6);
        Camera camera = cameraObject.AddComponent<Camera>();
        // The blur component starts disabled on a child of the camera.
        Obj("Blur", cameraObject).AddComponent<BlurOptimized>().enabled = false;
        // The photo camera lives on an inactive root object. Its transform goes to CrashAnimation
        // and the camera itself to ContinuePhotoCameraActivator.
        Camera photoCamera = Obj("PhotoCamera", null, false).AddComponent<Camera>();
        cameraObject.AddComponent<PlayerCamera>();
        // Two crash target points placed symmetrically at x = -8 and x = 8, both 4 up and 10
        // ahead.
        Transform[] targets = { Obj("CrashPointA").transform, Obj("CrashPointB").transform };
        targets[0].position = new Vector3(-8, 4, 10);
        targets[1].position = new Vector3(8, 4, 10);
        // The timeScale curve starts the crash at 0.2 and returns to 1, while the two impact
        // curves stay flat at zero.
        Add<CrashAnimation>(cameraObject, "duration", 2f, "availableTargetPoints", targets, "timeScale", Curve(0.2f, 1), "offsetVector", Curve(0, 1),
            "cameraLastMoveImpactMoment", Curve(0, 0), "cameraLastMoveImpactTotal", Curve(0, 0), "endRotation", Curve(0, 1),
            "playerForwardRotation", Curve(0, 1), "renderTextureCamera", photoCamera.transform);
        Add<ContinuePhotoCameraActivator>(Obj("PhotoCameraActivator"), "photoCamera", photoCamera);

        GameObject building = Obj("Building");
        building.transform.position = new Vector3(20, 0, 30);
        building.transform.rotation = Quaternion.Euler(0, 180, 0);
        // The building sits on the layer named Buildings, with a 10 by 40 by 10 box collider.
        building.layer = LayerMask.NameToLayer("Buildings");
        Add<BoxCollider>(building, "size", new Vector3(10, 40, 10));
        Material facade = Mat("Facade", "Custom/Building");
        building.AddComponent<MeshRenderer>().sharedMaterial = facade;
        // The renderer passed here is the one added on the line above, fetched back with
        // GetComponent.
        Add<PsychoBuilding>(building, "renderers", new Renderer[] { building.GetComponent<MeshRenderer>() });
        // The applier sits on the StoreWindows child, while its Window quad is parented straight
        // to the building.
        Add<StoreWindowsApplier>(Obj("StoreWindows", building), "textureMeshRenderers", new[] { Quad("Window", building, Mat("Window", "Custom/Logo")) });
        GameObject holder = Obj("BillboardHolder", building);
        // The billboard quad is parented to the holder object, which is also passed to the
        // applier.
        Add<BillboardApplier>(Obj("Billboard", building), "type", BillboardType.Horizontal, "billboardHolder", holder,
            "textureMeshRenderers", new[] { Quad("BillboardQuad", holder, Mat("Billboard", "Custom/Logo")) });
        GameObject neonHolder = Obj("NeonPair", building);
        neonHolder.AddComponent<BillboardNeonPair>();
        // Both neon quads sit under the NeonPair object that carries BillboardNeonPair.
        Add<NeonApplier>(Obj("Neon", building), "neonHolder", neonHolder, "textureMeshRenderers",
            new[] { Quad("NeonA", neonHolder, Mat("NeonA", "Custom/Neon")), Quad("NeonB", neonHolder, Mat("NeonB", "Custom/Neon")) });
        GameObject reflection = Obj("Reflection", building);
        // The reflection renderer starts disabled; BuildingReflection points back at the
        // building's transform.
        reflection.AddComponent<MeshRenderer>().enabled = false;
        Add<BuildingReflection>(reflection, "reflectedObject", building.transform);
        building.AddComponent<BuildingMarketingVisualsManager>();
        Quad("Road", null, Mat("Road", "Unlit/Color"));
        Quad("RoadStripe", null, Mat("RoadStripe", "Unlit/Color"));
        GameObject particles = Obj("Particles");
        particles.AddComponent<MeshRenderer>().sharedMaterial = Mat("Particles", "Particles/Additive");
        particles.AddComponent<ParticleChanger>();

        // The HUD starts inactive; GameSceneManager receives it below and switches it with
        // SetActiveHUD.
        GameObject hud = Obj("HUD", null, false);
        Add<ActualSpeedText>(hud, "text", Label("SpeedText", hud));
        // Countdown digits in the order three, two, one, each hidden at start, used with a
        // 1.5-to-1 scaling curve and a one-second span.
        GameObject[] numbers = { Obj("Three", hud, false), Obj("Two", hud, false), Obj("One", hud, false) };
        Add<CountingDown>(Obj("CountingDown", hud), "objects", numbers, "numberScalingCurve", Curve(1.5f, 1), "timeSpan", 1f);
        GameObject worldPopup = Obj("WorldPopup", hud);
        Add<BaseAnimation>(Obj("PopupTimer", worldPopup), "duration", 2f);
        // The popup's image is added to the popup object itself, next to the selector.
        Add<WorldsPopupSelector>(worldPopup, "worldOrder", worldOrder, "image", worldPopup.AddComponent<Image>());
        GameSceneManager gameSceneManager = Add<GameSceneManager>(Obj("GameSceneManager"), "hud", hud);

        GameObject ranking = Obj("Ranking");
        CustomRankingAdapter rankingAdapter = ranking.AddComponent<CustomRankingAdapter>();
        // The ranking manager gets the adapter on the same object, through which it makes its
        // leaderboard calls.
        CustomRankingManager rankingManager = Add<CustomRankingManager>(ranking, "customRankingAdapter", rankingAdapter);
        MiniRankingManager miniRanking = Add<MiniRankingManager>(ranking, "normalColor", Color.white, "highlightedColor", new Color(1, 0.8f, 0));
        // Popup rows start hidden together with their content object.
        GameObject popupContent = Obj("RankingPopupContent", ranking, false);
        // Each row gets three labels named from the row name, for position, name and score, such
        // as FirstEntryPosition.
        RankingEntryItem Item(string n) { GameObject row = Obj(n, popupContent); return Add<RankingEntryItem>(row, "position", Label(n + "Position", row), "name", Label(n + "Name", row), "score", Label(n + "Score", row)); }
        RankingPopup rankingPopup = Add<RankingPopup>(ranking, "firstItem", Item("FirstEntry"), "secondItem", Item("SecondEntry"), "content", popupContent);

        // Collects references that other code reads back. BuildStartGameScene takes RankingPopup
        // through Singleton<PrefabReferences>.Instance, and Program loads this scene before that
        // one.
        Add<PrefabReferences>(Obj("PrefabReferences"), "player", player.transform, "mainCamera", camera, "billboardSystem", billboards,
            "customRankingManager", rankingManager, "miniRankingManager", miniRanking, "rankingPopup", rankingPopup,
            "gameSceneManager", gameSceneManager, "worldPopups", Obj("WorldPopups").AddComponent<WorldPopups>());
        Obj("GameManager").AddComponent<GameManager>();
        GameObject online = Obj("Online");
        Add<PlayFabManager>(online, "Key", "GamesInfo");
        GameObject adButtons = Obj("CustomAds");
        // Two ad buttons start hidden; CustomAdsManager shows each one when it gives it a
        // downloaded texture.
        Add<CustomAdsManager>(adButtons, "buttons", new[] { Obj("AdButton1", adButtons, false).AddComponent<RawImage>(), Obj("AdButton2", adButtons, false).AddComponent<RawImage>() });
        Obj("Ads").AddComponent<AdAdapter>();
        Obj("ECommerce").AddComponent<ECommerceTracker>();
        Obj("AN_PlusShareListener").AddComponent<AN_PlusShareListener>();
        GameObject debugMenu = Obj("DebugMenu");
        debugMenu.AddComponent<DebugMode>();
        debugMenu.AddComponent<GameDebug>();
    }

    static void BuildStartGameScene()
    {
        // The start menu belongs to the endless mode.
        GameplayManager.CurrentGameMode = null;
        GameObject menu = Obj("StartMenu");
        // Index 0 holds the buttons and index 1 the title, which gets the label on the next line.
        CanvasGroup[] contents = { Obj("MenuButtons", menu).AddComponent<CanvasGroup>(), Obj("MenuTitle", menu).AddComponent<CanvasGroup>() };
        Label("Title", contents[1].gameObject).text = "Tap to drive";
        GameObject tvSwap = Obj("TVSwap", menu);
        // Two hint objects under TVSwap, one as the default and one for the TV case.
        Add<AndroidTVSwaper>(tvSwap, "defaultObject", Obj("TouchHints", tvSwap), "androidTVObject", Obj("RemoteHints", tvSwap));
        GameObject keysObject = Obj("Keys", menu);
        List<GameObject> keys = new List<GameObject>();
        // One hidden key per car value in declaration order, SedanKey first and SportKey last,
        // each with an Animator and a key component.
        foreach (CarDefinitions.CarEnum car in System.Enum.GetValues(typeof(CarDefinitions.CarEnum)))
        {
            GameObject carKey = Obj(car + "Key", keysObject, false);
            carKey.AddComponent<Animator>();
            carKey.AddComponent<key>();
            keys.Add(carKey);
        }
        // KeyChooser receives the keys in that same enum order.
        KeyChooser keyChooser = Add<KeyChooser>(keysObject, "keys", keys.ToArray());
        GameObject background = Obj("Background", menu);
        // The multiply image starts hidden while NoBackground stays active.
        Add<BackgroundBlur>(background, "rawImage", background.AddComponent<RawImage>(), "multiplyImage", Obj("Multiply", background, false).AddComponent<RawImage>(),
            "multiplyMaterial", Mat("Multiply", "UI/Multiply"), "noBackground", Obj("NoBackground", background));
        // The loading object starts hidden; the ranking popup comes from the game scene through
        // PrefabReferences.
        Add<StartGameSceneManager>(menu, "contents", contents, "tapToPlay", Obj("TapToPlay", menu), "loadingObject", Obj("Loading", menu, false),
            "keyChooser", keyChooser, "bannerCamera", Obj("BannerCamera", menu).AddComponent<Camera>(),
            "gameCenterButton", Obj("GameCenterButton", menu).AddComponent<MenuNavigation.ForceSelection>(),
            "rankingPopup", Singleton<PrefabReferences>.Instance.RankingPopup);
    }

    /// <summary>
    /// Sets the level mode only when no mode is set, so a mode set earlier is kept, then builds the
    /// screen with its labels under Content.
    /// </summary>
    static void BuildLevelCompleteScene()
    {
        // The level-complete screen belongs to the level mode.
        if (GameplayManager.CurrentGameMode == null) GameplayManager.CurrentGameMode = new GameMode { Mode = GameplayMode.NormalLevels };
        GameObject screen = Obj("LevelComplete");
        GameObject content = Obj("Content", screen);
        Add<LevelCompleteSceneManager>(screen, "coins", Label("Coins", content), "score", Label("Score", content), "content", content);
        Add<OtherGameProperties>(screen, "gameName", Label("GameName", content), "level", Label("LevelNumber", content));
    }

    static void BuildDebugRankingScene()
    {
        GameObject debug = Obj("DebugRanking");
        // Takes the PlayFabManager from the game scene through its singleton, and uses its own
        // adapter on a child object, separate from the game scene's.
        Add<DebugCustomRankingManager>(debug, "customRankingAdapter", Obj("DebugRankingAdapter", debug).AddComponent<CustomRankingAdapter>(),
            "playFabManager", Singleton<PlayFabManager>.Instance, "rankingText", Label("RankingText", debug),
            "scoreInputField", Obj("ScoreInput", debug).AddComponent<InputField>(), "playfabStatusText", Label("PlayFabStatus", debug),
            "playerDisplayNameInputField", Obj("NameInput", debug).AddComponent<InputField>());
        Obj("UUnitTests", debug).AddComponent<UnityIncrementalTestRunner>();
    }
}
