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

    public List<VarConfig> config;

    public Color GetColorForParticle(WorldType worldType)
    {

        //find world config
        var strutc = config.FirstOrDefault(v => v.worldType == worldType);

        //if null - return default config
        if (strutc == null)
        {
            strutc = config.FirstOrDefault(v => v.worldType == WorldType.NewYork);
        }

        //return config
        return strutc.color;
    }



}
