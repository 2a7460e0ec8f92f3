using UnityEngine;

/// <summary>
/// Shows one neon at random with the building's logo and colour, or hides it.
/// </summary>
public class NeonApplier : MonoBehaviour
{
    [SerializeField] GameObject neonHolder;
    [SerializeField] MeshRenderer[] textureMeshRenderers;

    public void SetNeon(Texture logo, Color color)
    {
        bool visible = Random.Range(0f, 1f) < BillboardSystem.chanceToSpawnNeon;
        neonHolder.SetActive(visible);

        if (visible)
        {
            foreach (MeshRenderer renderer in textureMeshRenderers)
            {
                renderer.material.SetTexture("_LogoTexture", logo);
                renderer.material.SetColor("_BackgroundColor", color);
            }
        }
    }
}
