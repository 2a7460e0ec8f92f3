/*
 * Picks one of two scene objects once on Awake: the Android TV variant on Android TV, the default
 * one everywhere else.
 */
using UnityEngine;

public class AndroidTVSwaper : MonoBehaviour
{
    [SerializeField] private GameObject defaultObject;
    [SerializeField] private GameObject androidTVObject;

    private void Awake()
    {
        // Exactly one of the two objects stays active, since both flags come from the same check.
        defaultObject.SetActive(!PlatformRecognition.IsAndroidTV);
        androidTVObject.SetActive(PlatformRecognition.IsAndroidTV);
    }
}
