using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void StartLogsInAndStartsARunOnSpace()
    {
        Start();
        EngineHost.Frames(120);
        Assert.True(PlayFab.PlayFabClientAPI.IsClientLoggedIn());
        EngineHost.PressKey(KeyCode.Space);
        EngineHost.Frames(60);
        Assert.Equal(GameManager.GameState.InGame, Singleton<GameManager>.Instance.CurrentState);
        Assert.Null(Find<StartGameSceneManager>());
    }
}
