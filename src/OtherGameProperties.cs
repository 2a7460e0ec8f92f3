/*
 * Fills two labels at start: the game mode name, looked up in a table that Awake builds, and the
 * current level shown counting from one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OtherGameProperties : MonoBehaviour {

	[SerializeField]
	private Text gameName;
	[SerializeField]
	private Text level;

	private Dictionary<GameplayMode, String> gameEnumToName;

	private void Awake()
	{
		gameEnumToName = new Dictionary<GameplayMode, string>();
		gameEnumToName.Add(GameplayMode.NormalLevels, " Level mode");
	}

	void Start()
	{
		string gameNameStr = String.Empty;

		// A mode missing from the table leaves gameName with its existing text.
		if (gameEnumToName.TryGetValue(GameplayManager.CurrentGameMode.Mode, out gameNameStr))
			gameName.text = gameNameStr;

		level.text = (GameplayManager.CurrentLevel + 1).ToString();
	}
}
