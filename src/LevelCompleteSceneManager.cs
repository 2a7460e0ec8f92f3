/*
 * When enabled, marks the current level completed in the current game mode, unlocks the next
 * level, raises OnEnter and saves game state to the cloud, while Start fills the score and cash
 * labels. The next button starts a fade and hands OnFullyBlackExitFade to the fader, which then
 * switches to menus, loads the offers scene additively and unloads this scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteSceneManager : MonoBehaviour
{

	[SerializeField]
	private Text coins;

	[SerializeField]
	private Text score;

	[SerializeField]
	private GameObject content;

	/// <summary>
	/// The empty default delegate lets OnEnter be invoked without a null check.
	/// </summary>
	public static Action OnEnter = delegate()
	{
	};

	private void Start()
	{
		this.RefreshStats ();
	}

	private void OnEnable()
	{
		GameplayManager.CurrentGameMode.SetAsCompleted (GameplayManager.CurrentLevel);
		GameplayManager.CurrentGameMode.Unlock (GameplayManager.CurrentLevel + 1);
		LevelCompleteSceneManager.OnEnter ();
		this.SaveCloud ();
	}

	private void SaveCloud()
	{
		// Passes the current score minus ContinueScore.
		Singleton<ScoreCounter>.Instance.SetRecordAndTotalDistance (false, Singleton<ScoreCounter>.Instance.CurrentScore - Singleton<ScoreCounter>.Instance.ContinueScore);
		Singleton<PrefsDataFacade>.Instance.AddTotalCash (Singleton<ScoreCounter>.Instance.SessionCash);
		Singleton<PrefsDataFacade>.Instance.SaveGameStateCloud ();
		// Subtracts the session cash added just before the cloud save, reversing that addition.
		Singleton<PrefsDataFacade>.Instance.AddTotalCash (-Singleton<ScoreCounter>.Instance.SessionCash);
	}

	public void OnNextButtonClick ()
	{
		Singleton<GlobalFader>.Instance.FadeIn (null, this.OnFullyBlackExitFade, 0.5f, 0f);
	}

	private void OnFullyBlackExitFade()
	{
		Singleton<GameManager>.Instance.SetGameState (GameManager.GameState.InMenus);
		this.content.SetActive (false);
		Singleton<SceneLoader>.Instance.LoadSceneAdditive ("Scenes/OffersScene");
		this.UnloadResultScene ();
	}

	private void UnloadResultScene()
	{
		Singleton<SceneLoader>.Instance.UnloadScene ("Scenes/LevelCompleteScene");
	}

	public void RefreshStats()
	{
		this.score.text = "# " + Singleton<ScoreCounter>.Instance.CurrentScore.ToString ();
		this.coins.text = "&   " + Singleton<ScoreCounter>.Instance.SessionCash.ToString ();
	}
}
