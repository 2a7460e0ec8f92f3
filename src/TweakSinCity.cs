/*
 * Applies Inspector-tuned shader parameters to every material in the scene each frame. It gathers
 * the materials of all renderers, optionally copies values from an entry named "ALL" into every
 * entry, then sets _Bright, _C1 to _C3, _ISSephia and _SephiaFact on materials whose shader name
 * contains each entry's shaderNamePart. Last it recolors Unlit/Color materials whose names mark
 * them as road or road stripe.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class TweakSinCity : MonoBehaviour {

    [System.Serializable]
    public class Vars {
        /// <summary>
        /// Matched case-insensitively as a substring of the shader name, e.g. "city" matches a
        /// shader named "Custom/CityLit".
        /// </summary>
        public string shaderNamePart;
        public float Bright;
        public float C1 = 1.0f, C2 = 1.0f, C3 = 1.0f;
        public bool ISSephia = false;
        public float SephiaFactor;
    }

    /// <summary>
    /// Each flag decides whether that field of the "ALL" entry overwrites the same field in every
    /// entry.
    /// </summary>
    public bool updateAllBr, updateAllC1, updateAllC2, updateAllC3, updateAllISSephia, updateAllSephiaFactor;
    public List<Vars> config;

    bool paused;


    /* special overrides for road and road strips */
    public Color roadColor      = Color.black;
    public Color roadStripsColor = Color.white;


    private void Update()
    {
        ChangeMatVals();
    }

    void ChangeMatVals()
    {
        

        // Searching each frame picks up renderers spawned later without any registration.
        List<Renderer> rends = FindObjectsOfType<Renderer>().ToList();

        List<Material> allMats = new List<Material>();

        // Renderer.materials returns the renderer's own material instances, so edits do not reach
        // shared material assets.
        rends.ForEach(v => allMats.AddRange(v.materials.ToList()));

        // This name check is exact and case-sensitive, unlike the shaderNamePart matching below.
        if (config.Any(v => v.shaderNamePart.Equals("ALL")))
        {

            Vars allConf = config.First(v => v.shaderNamePart.Equals("ALL"));


            // The ALL entry is in the list too, so it copies onto itself and keeps its values.
            config.ForEach(v =>
            {
                v.Bright = updateAllBr ? allConf.Bright : v.Bright;
                v.C1 = updateAllC1 ? allConf.C1 : v.C1;
                v.C2 = updateAllC2 ? allConf.C2 : v.C2;
                v.C3 = updateAllC3 ? allConf.C3 : v.C3;
                v.ISSephia = updateAllISSephia ? allConf.ISSephia : v.ISSephia;
                v.SephiaFactor = updateAllSephiaFactor ? allConf.SephiaFactor : v.SephiaFactor;
            });

        }

        config.ForEach(conf =>
        {
            
            
            // A material matched by several entries ends with the last matching entry's values in
            // list order; the ALL entry itself matches only shaders whose name contains "ALL".
            List<Material> mats = allMats.Where(mat => mat.shader.name.ToUpper().Contains(conf.shaderNamePart.ToUpper())).ToList();

            mats.ForEach(v =>
           {
               v.SetFloat("_Bright", conf.Bright);
               v.SetFloat("_C1", conf.C1);
               v.SetFloat("_C2", conf.C2);
               v.SetFloat("_C3", conf.C3);
               // The shader takes the flag as a float, 1 for on and 0 for off.
               v.SetFloat("_ISSephia", conf.ISSephia ? 1 : 0);
               v.SetFloat("_SephiaFact", conf.SephiaFactor);
           });
            
        });

        /* for roads and road strips */
        allMats.Where(v => v.name.ToUpper().Contains("ROAD") && !v.name.ToUpper().Contains("STRIPE") && v.shader.name.Equals("Unlit/Color")).ToList().ForEach(v =>
        {
            // Names that also contain "STRIPE" are excluded here, so stripe materials get only the
            // stripe color.
            v.color = roadColor;
        });

        allMats.Where(v => v.name.ToUpper().Contains("STRIPE") && v.shader.name.Equals("Unlit/Color")).ToList().ForEach(v =>
        {
            // Names match case-insensitively, but the shader name must equal "Unlit/Color"
            // exactly.
            v.color = roadStripsColor;
        });
        
    }


}
