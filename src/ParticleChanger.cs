/*
 * Recolors this renderer's material after each world change: while enabled it listens to
 * PlayerSpeedManager's static OnWorldChange event, takes the particle color from
 * WorldEffectsManager at that moment and applies it one second later in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class ParticleChanger : MonoBehaviour
{
    private void OnEnable()
    {
        PlayerSpeedManager.OnWorldChange += OnMoodChanged;
    }

    private void OnDisable()
    {
        // Unsubscribing keeps the static event from calling a disabled or destroyed component.
        PlayerSpeedManager.OnWorldChange -= OnMoodChanged;
    }

    void OnMoodChanged(int level)
    {
        // The color is read when the event fires, not after the delay, so two changes within a
        // second apply both colors in event order.
        var color = Singleton<WorldEffectsManager>.Instance.GetParticleColor();

        StartCoroutine(SetColor(color));
    }
    
    IEnumerator SetColor(Color color)
    {
        yield return new WaitForSeconds(1);
        // Renderer.material gives this renderer its own material instance, so objects sharing the
        // material keep their color.
        GetComponent<Renderer>().material.SetColor("_Color", color);
    }
}
