/*
 * Holds per-world marketing data and picks logos and colours for a world ID. The data covers logo
 * pairs, colours and country-specific easter eggs, plus universal and event logo lists. A world ID
 * is mapped through WorldOrder to a WorldType and matched against the WorldMarketing list. The
 * static chance fields are read by the appliers that place billboards and neons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BillboardSystem : MonoBehaviour
{
    [SerializeField] List<WorldMarketing> worldMarketings;
    [SerializeField] List<LogoTexturePair> universalLogos;
    [SerializeField] List<LogoTexturePair> eventLogos;
    [SerializeField] bool isEventActive;
    [SerializeField] Texture transparentTexture;
    [SerializeField] WorldOrder worldOrder;

    public static float chanceToSpawnStoreWindowBillboard = 0.5f;
    public static float chanceToSpawnBillboard = 0.35f;
    public static float chanceToSpawnNeon = 0.5f;
    public static float chanceToEasterEgg = 0.1f;
    public static float chanceToUniversalLogo = 0.1f;

    void Awake()
    {
     	// Runs the shared duplicate check on the world list at load time, tagged with this class's
     	// name.
     	WorldDependent.CheckForDuplicates(worldMarketings, GetType().Name);
	}

	/// <summary>
	/// Picks in a fixed priority. Event logos are used whenever an event is active. Otherwise the
	/// player's country easter egg wins with chance chanceToEasterEgg (default 10%). Next come
	/// universal logos at chanceToUniversalLogo (10%). Anything else falls back to the world's own
	/// list. The world lookup runs first even in the event case, so a missing world still logs a
	/// warning.
	/// </summary>
	public LogoTexturePair GetRandomLogoTexturePair(int worldID)
    {
        WorldMarketing worldMarketing = GetWorldMarketing(worldID);
        
        if (isEventActive)
        {
            return eventLogos.RandomElement();
        }

        if (worldMarketing.easterEggs != null && worldMarketing.easterEggs.Count > 0)
        {
            // Find returns the first entry whose country code matches, or null when none does;
            // only that first match is considered.
            EasterEggBillboard easterEggBillboard = worldMarketing.easterEggs.Find(x => x.countryCode == PlayerPrefsAdapter.Country);
            LogoTexturePair easterEgg = easterEggBillboard != null ? easterEggBillboard.logoTexturePairs : null;
            if (easterEgg != null && UnityEngine.Random.value < chanceToEasterEgg)
            {
                return easterEgg;
            }
        }
        
        if (universalLogos.Count > 0 && UnityEngine.Random.value < chanceToUniversalLogo)
        {
            return universalLogos.RandomElement();
        }

        return worldMarketing.logoTexturePairs.RandomElement();
    }

    public Color GetRandomColor(int worldID)
    {
        return GetWorldMarketing(worldID).colors.RandomElement().ChangeA(1);
    }

    public Texture GetTransparentTexture()
    {
        return transparentTexture;
    }

    /// <summary>
    /// If no entry has the selected WorldType, a warning is logged and a random world's marketing
    /// is used instead.
    /// </summary>
    WorldMarketing GetWorldMarketing(int worldID)
    {
        WorldType selectedWorldType = worldOrder.GetWorldType(worldID);
        WorldMarketing worldMarketing = worldMarketings.Find(x => x.worldType == selectedWorldType);

        if (worldMarketing == null)
        {
            DL.LogWarning("World Marketing not found");
            worldMarketing = worldMarketings.RandomElement();
        }

        return worldMarketing;
    }

    /// <summary>
    /// Returns the number of configured worlds, which WorldDependentsCohesion compares against
    /// WorldOrder.
    /// </summary>
    public int GetWorldDependentAmount()
    {
        return worldMarketings.Count;
    }
}


[Serializable]
public class LogoTexturePair
{
    public Texture neonLogo;
    public Texture vectorLogo;
    public Texture[] alternativeNeonLogos;

    /// <summary>
    /// Returns neonLogo directly when there are no alternatives. Otherwise it picks uniformly from
    /// neonLogo plus the alternatives; with two alternatives, each of the three has a one-in-three
    /// chance.
    /// </summary>
    public Texture GetRandomLogo()
    {
        if (alternativeNeonLogos.Length == 0)
        {
            return neonLogo;
        }

        List<Texture> items = new List<Texture>();
        items.Add(neonLogo);
        items.AddRange(alternativeNeonLogos);

        return items.RandomElement();
    }
}


[Serializable]
public class EasterEggBillboard
{
    public LogoTexturePair logoTexturePairs;
    public string countryCode;
}

[Serializable]
public class WorldMarketing : WorldDependent
{
    public List<LogoTexturePair> logoTexturePairs;
    public List <Color> colors;
    public List <EasterEggBillboard> easterEggs;
}
