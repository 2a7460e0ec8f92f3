/*
 * On each SetBillboard call, rolls against BillboardSystem.chanceToSpawnBillboard to show or hide
 * the billboard holder. When shown, it passes the logo and background colour to every listed
 * renderer's material, plus a scale correction chosen by the billboard type.
 */
using UnityEngine;

public class BillboardApplier : MonoBehaviour
{
    [SerializeField] BillboardType type;
    [SerializeField] GameObject billboardHolder;
    [SerializeField] MeshRenderer[] textureMeshRenderers;

    public void SetBillboard(Texture logo, Color color)
    {
        // With the default chance of 0.35, about 35% of calls show the billboard and the rest hide
        // it.
        if (Random.Range(0f, 1f) < BillboardSystem.chanceToSpawnBillboard)
        {
            SetVisible(true);

            if (type == BillboardType.Horizontal)
            {
                // Square billboards set neither scale property, so any _ScaleX or _ScaleY value
                // already on the material stays as it is.
                SetTexture(logo, color, xScaling: true, yScaling: false);
            }

            if (type == BillboardType.Vertical)
            {
                SetTexture(logo, color, xScaling: false, yScaling: true);
            }
            
            if (type == BillboardType.Square)
            {
                SetTexture(logo, color, xScaling: false, yScaling: false);
            }
        }
        else
        {
            SetVisible(false);
        }
    }

    void SetTexture(Texture logo, Color color, bool xScaling, bool yScaling)
    {
        foreach (MeshRenderer renderer in textureMeshRenderers)
        {
            // Reading renderer.material gives each renderer its own material instance, so these
            // values do not leak to other renderers that share the asset.
            renderer.material.SetTexture("_LogoTexture", logo);
            renderer.material.SetColor("_BackgroundColor", color);

            if (xScaling)
            {
                // This is the height-to-width ratio of the world scale; a renderer 4 wide and 1
                // high gets _ScaleX = 0.25.
                float xZoom = renderer.transform.lossyScale.y / renderer.transform.lossyScale.x;
                renderer.material.SetFloat("_ScaleX", xZoom);
            }

            if (yScaling)
            {
                // This is the inverse ratio; a renderer 1 wide and 4 high gets _ScaleY = 0.25.
                float yZoom = renderer.transform.lossyScale.x / renderer.transform.lossyScale.y;
                renderer.material.SetFloat("_ScaleY", yZoom);
            }
        }
    }

    void SetVisible(bool value)
    {
        billboardHolder.SetActive(value);
    }
}
