/*
 * Scrolls the main texture of a set of building renderers at a speed read each frame from
 * WorldEffectsManager. The offset accumulates in x and y and is written to every renderer that is
 * active in the hierarchy.
 */
using UnityEngine;

public class PsychoBuilding : MonoBehaviour
{
    [SerializeField] private Renderer[] renderers;

    /// <summary>
    /// Shared running offset; inactive renderers are skipped but jump to the current value once
    /// active again.
    /// </summary>
    private float x, y;

    private void OnDrawGizmos()
    {
    }

    private void Update()
    {
        UpdateOffset(Time.deltaTime);
    }

    private void UpdateOffset(float deltaTime)
    {
        Vector2 offsetSpeed = Singleton<WorldEffectsManager>.Instance.GetBuildingOffsetSpeed();
        
        // Example: speed (0.2, 0) at 50 frames per second adds 0.004 per frame, so x reaches 0.2
        // after one second.
        x += deltaTime * offsetSpeed.x;
        y += deltaTime * offsetSpeed.y;

        foreach (Renderer rend in renderers)
        {
            if (rend.gameObject.activeInHierarchy)
            {
                // Renderer.material makes a per-renderer copy, so the scroll leaves the shared
                // material asset unchanged.
                rend.material.mainTextureOffset = new Vector2(x, y);
            }
        }

    }
}
