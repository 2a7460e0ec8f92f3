/*
 * Maps world types to Inspector-set particle colors, falling back to the NewYork color for worlds
 * without an entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ParticleColorConfig : MonoBehaviour
{
    [Serializable]
    public class VarConfig
    {
        public WorldType worldType;
        public Color color;
    }

    /// <summary>
    /// First match wins when world types repeat.
    /// </summary>
    public List<VarConfig> config;

    public Color GetColorForParticle(WorldType worldType)
    {

        //find world config
        var worldConfig = config.FirstOrDefault(v => v.worldType == worldType);

        //if null - return default config
        if (worldConfig == null)
        {
            // A NewYork entry must exist; without it worldConfig stays null and reading its color
            // below throws NullReferenceException.
            worldConfig = config.FirstOrDefault(v => v.worldType == WorldType.NewYork);
        }

        //return config
        return worldConfig.color;
    }



}
