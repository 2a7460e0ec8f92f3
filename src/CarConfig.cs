using UnityEngine;
using System.Linq;
using System;

public class CarConfig : MonoBehaviour
{

    //this allow us to override diferent material for particular car prefab
    /* NOTE: These materials can only be applied to taffic cars. Playrer cars are calculated automaticly */
    public ConfigStruct[] tafficConfig;
        
    /// <summary>
    /// Returns the first mapper for the world whose prefab name is contained in prefabName.
    /// Otherwise it falls back to the NewYork config; that path uses First, so it throws if NewYork
    /// has no config or no matching car.
    /// </summary>
    public CarMaterialMapper GetMaterialsForCar(string prefabName, WorldType worldType)
    {

        //get mapper

        ConfigStruct config = tafficConfig.FirstOrDefault(v => v.worldType == worldType);
        if (config != null)
        {
            //find if we have material overriden for that particular car prefab
            //NOTE: we assume theat carPrefab name and prefabName are equall. Pefabn name is the name of "View Part" and carPrefab is file`s name.

            //find car
            CarMaterialMapper carMapper = config.materialMapper.FirstOrDefault(v => prefabName.Contains(v.carPrefab.name));

            if (carMapper != null)
                return carMapper;

            Debug.Log("Car Not Found ");
        }

        //return default

        config = tafficConfig.First(v => v.worldType == WorldType.NewYork);

        CarMaterialMapper carMapperDef = config.materialMapper.First(v => prefabName.Contains(v.carPrefab.name));

        return carMapperDef;

    }



    [Serializable]
    public class CarMaterialMapper
    {
        public GameObject carPrefab;
        public Material material1;
        public Material material2;
        public Material material3;
    }

    [Serializable]
    public class ConfigStruct
    {
        public WorldType worldType;
        
        public CarMaterialMapper[] materialMapper;

    }

}
