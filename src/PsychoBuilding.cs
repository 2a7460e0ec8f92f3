using UnityEngine;

public class PsychoBuilding : MonoBehaviour
{
    [SerializeField] private Renderer[] renderers;

    private float x, y;

    private void OnDrawGizmos()
    {
    }

    private void Update()
    {
        UpdateTemp(Time.deltaTime);
    }

    private void UpdateTemp(float val)
    {
        Vector2 ratial = Singleton<WorldEffectsManager>.Instance.GetBuildingOffsetSpeed();
        
        x += val * ratial.x;
        y += val * ratial.y;

        foreach (Renderer rend in renderers)
        {
            if (rend.gameObject.activeInHierarchy)
            {
                rend.material.mainTextureOffset = new Vector2(x, y);
            }
        }

    }
}
