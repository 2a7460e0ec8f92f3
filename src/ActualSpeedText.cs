/*
 * Shows the player's current speed as text, rereading it from the player's PlayerSpeedManager
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActualSpeedText : MonoBehaviour
{
    [SerializeField] private Text text;

    private void Update()
    {
        text.text = Singleton<PrefabReferences>.Instance.Player.GetComponent<PlayerSpeedManager>().Speed.ToString();
    }
}
