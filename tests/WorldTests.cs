/*
 * Tests for the world-dependent visuals. They cover billboard, window and neon logo choice, spawn
 * chances and billboard scaling, building reflection and texture scrolling, particle colour fades,
 * arrow and car config fallbacks, shader tweaks, the menu blur texture, world-count checks, the
 * crash camera and the photo camera. Each test starts the scene, sets static chance fields or
 * private fields, advances frames and then reads materials, transforms or logged output. Dispose
 * puts the shared static state back, so values a test sets do not leak into the next one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static BillboardSystem;
using static GameplayManager;
using static PlayerSpeedManager;
using static QualityManager;
using static UnityEngine.EngineHost;
using static WorldType;

public class WorldTests : GameTest
{
    public override void Dispose()
    {
        // Restores the static chances, the low-end flag and the dpi that tests overwrite, so every
        // test starts from the same values.
        chanceToSpawnStoreWindowBillboard = chanceToSpawnNeon = 0.5f;
        chanceToSpawnBillboard = 0.35f;
        chanceToEasterEgg = chanceToUniversalLogo = 0.1f;
        isLowendDevice = false;
        Screen.dpi = 150;
        base.Dispose();
    }

    static Material MaterialOf(string n) { return Named(n).GetComponent<MeshRenderer>().material; }
    /// <summary>
    /// Compares logos by the name of the texture in the _LogoTexture slot.
    /// </summary>
    static string Logo(Material m) { return m.GetTexture("_LogoTexture").name; }
    /// <summary>
    /// Advances frames after starting so that styling done on enable or start has run before
    /// assertions.
    /// </summary>
    static void Begin(int frames) { Start(); Frames(frames); }

    [Fact]
    public void BuildingStyledOnAppearEnableAndMenuWorldChange()
    {
        // A zero universal chance forces the world's own logo, and chances of one make sure the
        // window, billboard and neon all spawn.
        chanceToUniversalLogo = 0;
        chanceToSpawnStoreWindowBillboard = chanceToSpawnBillboard = chanceToSpawnNeon = 1;
        Begin(1);
        Material w = MaterialOf("Window"), b = MaterialOf("BillboardQuad");
        Assert.Equal("NewYorkLogo NewYorkLogo", Logo(w) + " " + Logo(b));
        Assert.StartsWith("NewYorkLogoNeon", Logo(Find<BillboardNeonPair>().GetComponentInChildren<MeshRenderer>().material));
        Assert.Equal(new Color(1, 0.2f, 0.6f, 1), w.GetColor("_BackgroundColor"));
        var building = Named("Building");
        // Disabling and re-enabling the building restyles it from CurrentWorldLevel, so level 1
        // gives the SinCity logo.
        building.SetActive(false);
        CurrentWorldLevel = 1;
        building.SetActive(true);
        Assert.Equal("SinCityLogo", Logo(w));
        // Outside the InGame state, a world change restyles billboards at once.
        OnWorldChange(2);
        Assert.Equal("PsychodelicLogo", Logo(b));
        // Once the game is InGame, a world change leaves the billboard as it was, so it keeps the
        // Psychodelic logo.
        Singleton<GameManager>.Instance.SetGameState(GameManager.GameState.InGame);
        OnWorldChange(0);
        Assert.Equal("PsychodelicLogo", Logo(b));
    }

    [Fact]
    public void LogoSourcesAndMissingWorld()
    {
        Start();
        var s = Find<BillboardSystem>();
        // Returns the name of the vector logo picked for world 0.
        string L() { return s.GetRandomLogoTexturePair(0).vectorLogo.name; }
        chanceToEasterEgg = chanceToUniversalLogo = 1;
        Assert.Equal("Universal", L());
        // With both chances at one, the universal logo wins until the country is "PL", and then
        // the easter egg logo is chosen instead.
        PlayerPrefsAdapter.Country = "PL";
        Assert.Equal("EasterEgg", L());
        chanceToEasterEgg = chanceToUniversalLogo = 0;
        Assert.Equal("NewYorkLogo", L());
        // A world list holding only world 3 means world 0 is not found, so a warning is logged and
        // some other logo ending in "Logo" is still returned.
        SetField(Find<WorldOrder>(), "worlds", new List<WorldType> { (WorldType)3 });
        Assert.Contains("Warning: World Marketing not found", Output(() => Assert.EndsWith("Logo", L())));
        // An active event overrides every other source, even with the broken world list.
        SetField(s, "isEventActive", true);
        Assert.Equal("Event", L());
    }

    [Fact]
    public void ShownByChanceScaledByType()
    {
        // With every chance at zero, the window gets the Transparent texture and neither a neon
        // pair nor a billboard quad exists.
        chanceToSpawnBillboard = chanceToSpawnNeon = chanceToSpawnStoreWindowBillboard = 0;
        Begin(1);
        Assert.Equal("Transparent", Logo(MaterialOf("Window")));
        Assert.Null(Find<BillboardNeonPair>());
        Assert.Null(Named("BillboardQuad"));
        chanceToSpawnBillboard = 1;
        var a = Find<BillboardApplier>();
        // Sets the private billboard type, applies a null logo and reports the _ScaleX and _ScaleY
        // values the quad material ends up with.
        string Scales(BillboardType type) { SetField(a, "type", type); a.SetBillboard(null, Color.black); Material m = MaterialOf("BillboardQuad"); return m.GetFloat("_ScaleX") + " " + m.GetFloat("_ScaleY"); }
        Assert.Equal("0 0", Scales(BillboardType.Square));
        // With the quad four times wider than tall, Horizontal gives ScaleX 1/4 = 0.25, and
        // Vertical also sets ScaleY to 4.
        Named("BillboardQuad").transform.localScale = new Vector3(4, 1, 1);
        Assert.Equal("0.25 0", Scales(BillboardType.Horizontal));
        Assert.Equal("0.25 4", Scales(BillboardType.Vertical));
    }

    [Fact]
    public void NeonVariantsPickedEvenly()
    {
        var p = new LogoTexturePair { neonLogo = new Texture2D(1, 1), alternativeNeonLogos = new Texture[] { new Texture2D(1, 1) } };
        // With one alternative, about half of 600 picks should be the main neon, about 300, and
        // 200 to 400 allows for randomness.
        Assert.InRange(Enumerable.Range(0, 600).Count(i => p.GetRandomLogo() == p.neonLogo), 200, 400);
        p.alternativeNeonLogos = new Texture[0];
        // With no alternatives, the main neon logo is the only result.
        Assert.Same(p.neonLogo, p.GetRandomLogo());
    }

    [Fact]
    public void NeonPairOneChildOn()
    {
        chanceToSpawnNeon = 1;
        Begin(1);
        var pair = Named("NeonPair");
        // Each re-enable picks again, and each pick must leave exactly one child active.
        for (int i = 0; i < 5; i++)
        {
            pair.SetActive(false);
            pair.SetActive(true);
            Assert.Single(pair.transform.Cast<Transform>(), t => t.gameObject.activeSelf);
        }
    }

    [Fact]
    public void ReflectionTowardCameraZeroWhenBehind()
    {
        Begin(1);
        var r = Find<BuildingReflection>().transform;
        Assert.Equal("(17.80, 0.33, 26.04)", r.position.ToString());
        Assert.Equal(3.788f, r.localScale.y, 3);
        // Turning the parent back to identity leaves the camera behind the reflection, which
        // collapses its scale to zero.
        r.parent.rotation = Quaternion.identity;
        Frames(1);
        Assert.Equal(Vector3.zero, r.localScale);
    }

    [Fact]
    public void BuildingTextureScrolls()
    {
        Begin(30);
        var o = MaterialOf("Building").mainTextureOffset;
        // The offset builds up over 30 frames to (0.1, 0.05).
        Assert.Equal(0.1f, o.x, 4);
        Assert.Equal(0.05f, o.y, 4);
    }

    [Fact]
    public void ParticleColourAfterWorldChange()
    {
        Begin(1);
        var m = MaterialOf("Particles");
        CurrentWorldLevel = 1;
        OnWorldChange(1);
        // The colour is still white after 29 frames and reaches the SinCity colour after 31, so
        // the fade takes about 30 frames.
        Frames(29);
        Assert.Equal(Color.white, m.GetColor("_Color"));
        Frames(2);
        Assert.Equal(new Color(1, 0, 0.5f), m.GetColor("_Color"));
        CurrentWorldLevel = 2;
        OnWorldChange(2);
        Frames(31);
        Assert.Equal(new Color(0, 1, 1), m.GetColor("_Color"));
    }

    [Fact]
    public void ArrowsAndCarsFallBackToNewYork()
    {
        Start();
        var a = Find<ArrowsConfig>();
        Assert.Equal(SinCity, a.GetArrowsConfig(SinCity).worldType);
        // A single default entry has no SinCity config, so the lookup falls back to the NewYork
        // one.
        SetField(a, "arrowsConfig", new[] { new ArrowsConfig.ConfigStruct() });
        Assert.Equal(NewYork, a.GetArrowsConfig(SinCity).worldType);
        var c = Find<CarConfig>();
        var taxi = c.tafficConfig[0].materialMapper[0];
        // The "(Clone)" name still matches the taxi, and SinCity without its own entry uses the
        // first mapper.
        Assert.Same(taxi, c.GetMaterialsForCar("Taxi(Clone)", SinCity));
        // A SinCity entry with no mappers logs "Car Not Found" and falls back to the same taxi
        // mapper.
        c.tafficConfig = c.tafficConfig.Append(new CarConfig.ConfigStruct { worldType = SinCity, materialMapper = new CarConfig.CarMaterialMapper[0] }).ToArray();
        Assert.Contains("Car Not Found", Output(() => Assert.Same(taxi, c.GetMaterialsForCar("Taxi(Clone)", SinCity))));
    }

    [Fact]
    public void TweakShadersSwitchesRoads()
    {
        Start();
        var t = Find<TweakSinCity>();
        t.roadStripsColor = Color.clear;
        // A config matched by "logo" sets _Bright to 2 on the window shader only, so the building
        // stays at 0.
        t.config.Add(new TweakSinCity.Vars { shaderNamePart = "logo", Bright = 2 });
        Frames(1);
        Material f = MaterialOf("Building"), w = MaterialOf("Window");
        Assert.Equal("0 2", f.GetFloat("_Bright") + " " + w.GetFloat("_Bright"));
        Assert.Equal(Color.black, MaterialOf("Road").color);
        Assert.Equal(Color.clear, MaterialOf("RoadStripe").color);
        // updateAllBr resets _Bright to 1 on both materials.
        t.updateAllBr = true;
        Frames(1);
        Assert.Equal("1 1", f.GetFloat("_Bright") + " " + w.GetFloat("_Bright"));
    }

    [Fact]
    public void MenuBlurScaledRefreshedReleased()
    {
        Screen.dpi = 300;
        Begin(1);
        var b = Find<BackgroundBlur>();
        var img = b.GetComponent<UnityEngine.UI.RawImage>();
        Assert.Null(img.texture);
        // The blur texture is only assigned one frame later, and at 300 dpi it is 640 by 360.
        Frames(1);
        var first = img.texture;
        Assert.Equal("640 360", first.width + " " + first.height);
        // A refresh puts in a new texture and destroys the old one, so the old one now compares
        // equal to null.
        BackgroundBlur.OnBlurNeedRefresh();
        Assert.NotSame(first, img.texture);
        Assert.True(first == null);
        // Disabling the component clears the image and releases its private render texture, which
        // is read here by reflection.
        b.enabled = false;
        Assert.Null(img.texture);
        Assert.True((Object)typeof(BackgroundBlur).GetField("renderTexture", (System.Reflection.BindingFlags)36).GetValue(b) == null);
    }

    [Fact]
    public void WorldCountMismatchErrors()
    {
        Assert.DoesNotContain("Error", Output(Start));
        var o = Find<WorldOrder>();
        SetField(o, "worlds", new List<WorldType> { 0 });
        // A one-world list makes Awake log the mismatch error three times, so the split yields
        // four parts.
        Assert.Equal(4, Output(() => o.SendMessage("Awake")).Split("Error: Different amount of worlds(1)").Length);
    }

    [Fact]
    public void CrashCameraToUnblockedPoint()
    {
        Begin(1);
        var c = Find<CrashAnimation>();
        var building = Named("Building").transform;
        // With a building on the left, the camera goes to the unblocked right side at (8, 4, 10).
        building.position = new Vector3(-8, 0, 10);
        c.StartAnimation();
        Frames(30);
        // Thirty frames into the crash animation, the time scale has slowed to 0.6.
        Assert.Equal(0.6f, Time.timeScale, 3);
        Frames(35);
        Find<PrefabReferences>().Player.position = Vector3.forward;
        Frames(5);
        Assert.Equal("(8.00, 4.00, 10.00)", c.transform.position.ToString());
        building.position = new Vector3(0, 0, 10);
        building.localScale = new Vector3(2, 1, 1);
        // A centred, widened building blocks both sides alike, so the side is chosen at random,
        // and the same seed reproduces the expected x.
        Random.InitState(2);
        float x = Random.Range(0, 2) == 0 ? 8 : -8;
        Random.InitState(2);
        c.StartAnimation();
        Frames(65);
        Assert.Equal(x, c.transform.position.x, 3);
    }

    [Fact]
    public void PhotoCameraAroundSessionEnd()
    {
        Start();
        OnSceneAfterGameLoaded();
        var p = Named("PhotoCamera");
        // The photo camera is hidden when a session ends and shown when it ends from pause.
        OnSessionEnded();
        Assert.False(p.activeSelf);
        OnSessionEndedFromPause();
        Assert.True(p.activeSelf);
        OnContinueUsed();
        // On a low-end device, the photo camera stays hidden even when the session ends from
        // pause.
        isLowendDevice = true;
        OnSceneAfterGameLoaded();
        OnSessionEndedFromPause();
        Assert.False(p.activeSelf);
    }
}
