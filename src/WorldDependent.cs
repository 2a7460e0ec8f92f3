using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WorldDependent
{
    public WorldType worldType;

    public static void CheckForDuplicates<T>(List<T> list, string ownerName) where T : WorldDependent
    {
        HashSet<WorldType> seen = new HashSet<WorldType>();
        foreach (T item in list)
        {
            if (!seen.Add(item.worldType))
            {
                Debug.LogError(string.Format("Duplicate world {0} in {1}", item.worldType, ownerName));
            }
        }
    }
}
