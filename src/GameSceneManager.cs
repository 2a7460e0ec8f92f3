/*
 * Shows or hides the HUD object it holds, and adds the offers scene through the scene loader.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour
{
    [SerializeField] GameObject hud;

    public void SetActiveHUD(bool value)
    {
        hud.SetActive(value);
    }

    public void ShowOffersScreen()
    {
        Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/OffersScene");
    }
}
