using UnityEngine;

public static class MenuNavigation
{
    public class ForceSelection : MonoBehaviour
    {
    }
}
