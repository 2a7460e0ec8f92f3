using System.Collections.Generic;
using UnityEngine;

public class WorldOrder : MonoBehaviour
{
    [SerializeField] List<WorldType> worlds;

    // After the last world the order starts again from the first.
    public WorldType GetWorldType(int level)
    {
        return worlds[level % worlds.Count];
    }

    public int GetWorldDependentAmount()
    {
        return worlds.Count;
    }
}
