/*
 * Shows the photo camera after the post-game scene loads or a session ends from pause, except on
 * low-end devices. It hides the camera when a session ends or a continue is used. Event
 * subscriptions exist only while this component is enabled.
 */
using UnityEngine;

public class ContinuePhotoCameraActivator : MonoBehaviour
{
	[SerializeField] Camera photoCamera;
	
	void OnEnable()
    {
        GameplayManager.OnSceneAfterGameLoaded += ActivateCamera;
        GameplayManager.OnSessionEndedFromPause += ActivateCamera;
        GameplayManager.OnSessionEnded += DeactivateCamera;
        GameplayManager.OnContinueUsed += DeactivateCamera;
    }

    void OnDisable()
    {
        GameplayManager.OnSceneAfterGameLoaded -= ActivateCamera;
        GameplayManager.OnSessionEndedFromPause -= ActivateCamera;
        GameplayManager.OnSessionEnded -= DeactivateCamera;
        GameplayManager.OnContinueUsed -= DeactivateCamera;
    }

    void ActivateCamera()
    {
        // On low-end devices activation is skipped, but deactivation below still runs.
        if (!QualityManager.isLowendDevice)
        {
            photoCamera.gameObject.SetActive(true);
        }
    }

    void DeactivateCamera()
    {
        photoCamera.gameObject.SetActive(false);
    }
}
