/*
 * Styles one building's store windows, billboards and neon signs with a logo pair and colour that
 * BillboardSystem picks for a world level. Child appliers, including inactive ones, and the
 * BillboardSystem reference are gathered once by Initialize. The building is re-randomized on
 * Start, on every later enable, and on world changes that happen while the game is in menus.
 */
using UnityEngine;

public class BuildingMarketingVisualsManager : MonoBehaviour
{
    StoreWindowsApplier storeWindowsApplier;
    BillboardApplier[] billboards;
    NeonApplier[] neons;
    BillboardSystem billboardSystem;
    bool initialized = false;

    void Start()
    { 
        // Start always styles the building for the current world, so it has a logo and colour
        // from its first appearance.
        if (!initialized)
        {
            Initialize();
        }
        Randomize(PlayerSpeedManager.CurrentWorldLevel);
    }

    void OnEnable()
    {
        PlayerSpeedManager.OnWorldChange += Refresh;
        // Unity calls OnEnable before Start, so the first enable only initializes and Start does
        // the first randomization; later enables randomize directly.
        if (initialized)
        {
            Randomize(PlayerSpeedManager.CurrentWorldLevel);
        }
        else
        {
            Initialize();
        }
    }

    void OnDisable()
    {
        PlayerSpeedManager.OnWorldChange -= Refresh;
    }

    void Refresh(int level)
    {
        // World changes outside the menus are ignored, so buildings do not change style during
        // gameplay.
        if (Singleton<GameManager>.Instance.CurrentState == GameManager.GameState.InMenus)
        {
            Randomize(level);
        }
    }

    void Randomize(int currentLevel)
    {
        LogoTexturePair logoTexturePair = billboardSystem.GetRandomLogoTexturePair(currentLevel);
        Color color = billboardSystem.GetRandomColor(currentLevel);

        if (storeWindowsApplier != null)
        {
            // Store windows and billboards all get the vector logo. Each neon below calls
            // GetRandomLogo separately, so different neons on one building can show different neon
            // variants.
            storeWindowsApplier.SetStoreWindows(logoTexturePair.vectorLogo, color);
        }

        foreach (BillboardApplier billboard in billboards)
        {
            billboard.SetBillboard(logoTexturePair.vectorLogo, color);
        }

        foreach (NeonApplier neon in neons)
        {
            neon.SetNeon(logoTexturePair.GetRandomLogo(), color);
        }
    }

    void Initialize()
    {
        storeWindowsApplier = GetComponentInChildren<StoreWindowsApplier>(true);
        billboards = GetComponentsInChildren<BillboardApplier>(true);
        neons = GetComponentsInChildren<NeonApplier>(true);
        billboardSystem = Singleton<PrefabReferences>.Instance.BillboardSystem;

        initialized = true;
    }
}
