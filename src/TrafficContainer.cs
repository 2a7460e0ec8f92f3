using System;
using System.Collections.Generic;
using UnityEngine;

public class TrafficContainer : MonoBehaviour
{
    [Serializable]
    public class WorldTraffic : WorldDependent
    {
    }

    [SerializeField] List<WorldTraffic> worldTraffics;

    public int GetWorldDependentAmount()
    {
        return worldTraffics.Count;
    }
}
