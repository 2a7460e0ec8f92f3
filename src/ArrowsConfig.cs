/*
 * Holds Inspector-set arrow and bar colors per world type and returns the entry for a requested
 * world.
 */
using UnityEngine;
using System.Linq;
using System;

public class ArrowsConfig : MonoBehaviour
{

    /// <summary>
    /// If two entries share a world type, the first in array order wins.
    /// </summary>
    [SerializeField] private ConfigStruct[] arrowsConfig;

    public ConfigStruct GetArrowsConfig(WorldType worldType)
    {
        //find world config
        ConfigStruct config = arrowsConfig.FirstOrDefault(v => v.worldType == worldType);

        //if null - return default config
        if (config == null)
        {
            // Falls back to the NewYork entry; First throws InvalidOperationException when the
            // array has no NewYork entry either, so that entry must exist.
            config = arrowsConfig.First(v => v.worldType == WorldType.NewYork);
        }

        //return config
        return config;
    }


    [Serializable]
    public class ConfigStruct
    {
        public WorldType worldType;
        public Color ArrowColor = Color.white;
        public Color BarColor = Color.white;
    }

}
