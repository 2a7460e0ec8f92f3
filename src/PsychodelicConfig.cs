/*
 * Inspector-set settings for the psychedelic effect: a color list and duration packed into
 * ConfigVar, plus a building texture scroll speed.
 */
using UnityEngine;


public class PsychodelicConfig : MonoBehaviour
{

    public struct ConfigVar
    {
        public float duration;
        public Color[] colors;
    }

    [SerializeField] private Color[] colors;
    [SerializeField] private float duration;
    [SerializeField] private Vector2 buildingOffsetSpeed;

    public ConfigVar GetPsychodelicConfig()
    {
        // ConfigVar holds the same array object, so a caller editing its colors changes this
        // component's colors too.
        return new ConfigVar() { colors = this.colors, duration = this.duration };
    }

    public Vector2 GetBuildingOffsetSpeed()
    {
        return buildingOffsetSpeed;
    }
}
