/*
 * Shows a popup for the player's current world: unless a daily gift or the tutorial is active, it
 * loads that world's sprite from Resources, shows it and plays the child animation. When the
 * animation ends, it unloads the sprite and deactivates itself.
 */
using System.Collections;
using UnityEngine;

using UnityEngine.UI;

public class WorldsPopupSelector : MonoBehaviour {
	
	[SerializeField]
	private WorldOrder worldOrder;
	
	[SerializeField]
	private Image image;

	private BaseAnimation animation;
	
	private void Awake() {
		
		if (Tutorial.IsTutorial)
			gameObject.SetActive(false);

		animation = GetComponentInChildren<BaseAnimation>(true);
	}
	
	private void OnEnable() {

		if (DailyGiftManager.IsDailyGiftActive || Tutorial.IsTutorial) {
			gameObject.SetActive(false);
		}
		else {
		
			// The image stays transparent until the sprite has loaded.
			Color c = image.color;
			c.a = 0;
			image.color = c;
			
			StartCoroutine (LoadPopupAndStart ());
		}
	}

	private IEnumerator LoadPopupAndStart() {

		var currentWorld = worldOrder.GetWorldType (PlayerSpeedManager.CurrentWorldLevel);
		var resourcePath = Singleton<PrefabReferences>.Instance.WorldPopups.GetWorldPopupResourcePath (currentWorld);

		var request = Resources.LoadAsync<Sprite> (resourcePath);
		while (!request.isDone) {
			yield return null;
		}
		
		image.color = Color.white;
		image.sprite = request.asset as Sprite;
		
		// Disable removes this handler, so each showing adds only one handler.
		animation.OnAnimationEnd += Disable;
		animation.StartAnimation ();
	}
	
	private void Disable() {

		animation.OnAnimationEnd -= Disable;

		// Frees the loaded sprite asset, then clears the reference to it.
		Resources.UnloadAsset (image.sprite);
		image.sprite = null;
		
		gameObject.SetActive(false);
	}
}
