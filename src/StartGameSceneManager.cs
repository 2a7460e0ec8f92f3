/*
 * Runs the start menu. Space or the start button fades the menu contents out and shows the HUD.
 * After the fade it may show a ranking popup, then starts the session and unloads this scene. The
 * options, store and VIP buttons instead fade to black and switch to another scene or the offers
 * screen. isLeaving stops a second start once any of these paths begins.
 */
using System.Collections;
using System.Collections.Generic;
using JalvoVio;
using UnityEngine;

public class StartGameSceneManager : MonoBehaviour {

	/// <summary>
	/// Both events start as empty lambdas, so they can be invoked with no null check and listeners
	/// add themselves with +=.
	/// </summary>
	public static System.Action OnStartButtonClick = () => { };
	public static System.Action OnEnter = () => { };

	[SerializeField]
	private CanvasGroup[] contents;
	[SerializeField]
	private GameObject tapToPlay;
	[SerializeField]
	private GameObject loadingObject;
	[SerializeField]
	private KeyChooser keyChooser;
	[SerializeField]
	private Camera bannerCamera;
	[SerializeField]
	private MenuNavigation.ForceSelection gameCenterButton;
	[SerializeField]
	private RankingPopup rankingPopup;
	private bool isLeaving;

	private void Awake()
	{
		OnEnter();
	}

	void OnEnable () {
		// Paired with the removal in OnDisable, so a disabled menu is not called back on
		// purchases.
		IAPManager.OnPurchased += RefreshKeys;
	}

	void OnDisable() {
		IAPManager.OnPurchased -= RefreshKeys;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
			StartButtonClick();
	}

	public void StartButtonClick ()
	{	
		// Space still reaches here while the menu fades out to leave it; it is left only once.
		if (isLeaving)
			return;
		isLeaving = true;

		if (bannerCamera != null)
			bannerCamera.gameObject.SetActive(false);

		// Turning off interaction stops clicks from reaching the menu while it fades.
		foreach (var item in this.contents) {
			item.interactable = false;
		}

		Singleton<GlobalFader>.Instance.Fade(contents, 1f, 0f, OnStartGameFadeStart, OnStartGameFadeEnd, 0.6f, 0.5f);
	}

	void OnStartGameFadeStart ()
	{
		Singleton<PrefabReferences>.Instance.GameSceneManager.SetActiveHUD(true);

		if (!PlatformRecognition.IsTV)
			tapToPlay.SetActive(false);

		// Listeners are notified at the start of the fade, after the HUD is already on.
		OnStartButtonClick();
	}

	void OnStartGameFadeEnd ()
	{
		StartCoroutine(StartGame());
	}

	IEnumerator StartGame ()
	{
		// The popup is shown only when the leaderboard can be shown and neither the daily gift nor
		// the tutorial is active.
		if (Singleton<PrefabReferences>.Instance.MiniRankingManager.CanShowLeaderboard() && !DailyGiftManager.IsDailyGiftActive && !Tutorial.IsTutorial)
		{
			Singleton<PrefabReferences>.Instance.RankingPopup.ShowOnBeginning();
			// Both branches yield once, so the session starts after this yield rather than
			// directly from the fade callback.
			yield return new WaitForSeconds(0f);
		}
		else
		{
			yield return new WaitForSeconds(0f);
		}

		GameplayManager.OnSessionStarted();

		Singleton<SceneLoader>.Instance.UnloadScene("Scenes/StartGameScene");
	}

	public void OnOptionsButtonClick()
	{
		// Setting the flag here keeps Space from starting the game during this fade.
		isLeaving = true;
		Singleton<GlobalFader>.Instance.Fade(null, OnFullyBlackOptionFade, null, 0.5f, 0.1f, 0f);
	}

	public void OnStoreButtonClick ()
	{
		isLeaving = true;
		Singleton<GlobalFader>.Instance.Fade(null, OnFullyBlackStoreFade, null, 0.5f, 0.1f, 0f);
	}

	public void OnVIPButtonClick ()
	{
		isLeaving = true;
		// The flag is set before the fade begins and before ShowOffersScreen runs.
		PlayerPrefsAdapter.ForceVIPOffer = true;
		Singleton<GlobalFader>.Instance.FadeIn(null, OnFullyBlackExitFadeToOffers, 0.5f, 0f);

		if (!PlatformRecognition.IsTV)
			tapToPlay.SetActive(false);
	}

	void OnFullyBlackExitFadeToOffers()
	{
		Singleton<PrefabReferences>.Instance.GameSceneManager.ShowOffersScreen ();
		UnloadStartGameScene ();
	}

	private void UnloadStartGameScene ()
	{
		Singleton<SceneLoader>.Instance.UnloadScene ("Scenes/StartGameScene");
	}

	void RefreshKeys () 
	{
		keyChooser.Refresh();

		if (!PlatformRecognition.IsTV)
			tapToPlay.SetActive(true);
	}

	public void RateMe()
	{
		PlayerPrefsAdapter.WasRateMeClicked = true;
		Application.OpenURL("com.apple.TVAppStore://itunes.apple.com/us/app/drifty-chase/idYOUR_APP_ID?mt=8");
	}

	public void OnLeaderboardsButtonClick() {
		// When the player is not signed in, this only starts a login, so the leaderboard needs
		// another press.
		if (Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated) {
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ShowLeaderboards();
		} else {
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();
		}
	}

	public void OnAchievementsButtonClick() {
		if (Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated) {
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.ShowAchievements();
		} else {
			Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.Login();
		}
	}

	void OnFullyBlackOptionFade ()
	{
		// The scenes are swapped while the screen is fully black, so the swap is not seen.
		Singleton<SceneLoader>.Instance.UnloadScene("Scenes/StartGameScene");
		Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/OptionsScene");
	}

	void OnFullyBlackStoreFade ()
	{
		// Copies the selected car into CarToSelectOnStoreEnter before the store scene loads.
		PlayerPrefsAdapter.CarToSelectOnStoreEnter = PlayerPrefsAdapter.SelectedCar;
		Singleton<SceneLoader>.Instance.UnloadScene("Scenes/StartGameScene");
		Singleton<SceneLoader>.Instance.LoadSceneAdditive("Scenes/StoreScene");
	}
}
