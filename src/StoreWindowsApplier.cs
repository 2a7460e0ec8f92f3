using UnityEngine;

/// <summary>
/// Puts the building's logo on its store windows at random; otherwise the windows get a
/// transparent logo and keep only the colour.
/// </summary>
public class StoreWindowsApplier : MonoBehaviour
{
    [SerializeField] MeshRenderer[] textureMeshRenderers;

    public void SetStoreWindows(Texture logo, Color color)
    {
        if (Random.Range(0f, 1f) >= BillboardSystem.chanceToSpawnStoreWindowBillboard)
        {
            logo = Singleton<PrefabReferences>.Instance.BillboardSystem.GetTransparentTexture();
        }

        foreach (MeshRenderer renderer in textureMeshRenderers)
        {
            renderer.material.SetTexture("_LogoTexture", logo);
            renderer.material.SetColor("_BackgroundColor", color);
        }
    }
}
