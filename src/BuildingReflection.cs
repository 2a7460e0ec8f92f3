/*
 * Keeps a reflection mesh at a fixed height of 0.33 under a reflected object. Each frame it slides
 * the mesh toward the camera's point on that plane and stretches it vertically by the camera's
 * viewing angle. When the camera is behind the parent's local Z plane, the mesh is collapsed to
 * zero scale.
 */
using UnityEngine;

public class BuildingReflection : MonoBehaviour
{
    [SerializeField] Transform reflectedObject;
    const float yHeight = 0.33f;
    Vector3 startLocalScale;

    void Awake()
    {
        // The renderer is enabled at runtime, and the authored scale is stored as the base for the
        // vertical stretching in Update.
        GetComponent<MeshRenderer>().enabled = true;
        startLocalScale = transform.localScale;
    }

    void Update()
    {
        transform.position = reflectedObject.position.ChangeY(yHeight);

        Transform camera = Singleton<PrefabReferences>.Instance.Camera.transform;

        float currentLength = Vector3.Distance(transform.position.ChangeY(0), camera.position.ChangeY(0));
        float objectHeight = Vector3.Distance(reflectedObject.position, transform.position);
        float mirrorHeight = Vector3.Distance(camera.position, camera.position.ChangeY(yHeight));

        // Because currentLength cancels, this equals objectHeight / (objectHeight + mirrorHeight).
        // With the object 3 above the plane and the camera 1 above it, coeff is 0.75.
        float coeff = currentLength * (objectHeight / (objectHeight + mirrorHeight)) / currentLength;

        transform.position += (camera.position.ChangeY(yHeight) - transform.position) * coeff;

        Vector3 newCameraPosition = transform.parent.InverseTransformPoint(camera.position);
        // Negative Z means the camera is behind the parent in its local space, so the reflection
        // is hidden by zero scale.
        if (newCameraPosition.z < 0)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            newCameraPosition = newCameraPosition.ChangeZ(0);
            newCameraPosition = transform.parent.TransformPoint(newCameraPosition);
            newCameraPosition = newCameraPosition.AddY(-(mirrorHeight + objectHeight));
            
            Vector3 dir = (camera.position - newCameraPosition).normalized;
            float angle = Vector3.Angle(Vector3.up, dir);

            // The 0 to 90 degree range maps to a 0 to 4 multiplier; 22.5 degrees keeps the
            // original height and 45 degrees doubles it.
            float progress = Mathf.InverseLerp(0, 90, angle) * 4;
            transform.localScale = startLocalScale.MultiplyY(progress);
        }
    }
}
