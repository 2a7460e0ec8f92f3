using UnityEngine;

public class WorldPopups : MonoBehaviour
{
    public string GetWorldPopupResourcePath(WorldType worldType)
    {
        return "WorldPopups/" + worldType;
    }
}
