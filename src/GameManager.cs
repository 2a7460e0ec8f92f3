/// <summary>
/// Tracks whether the game is in menus or in play. It starts at InMenus, switches to InGame on
/// GameplayManager.OnSessionStarted while enabled, and otherwise changes only through SetGameState.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public enum GameState
    {
        InMenus,
        InGame
    }

    public GameState CurrentState { get; private set; }

    void OnEnable()
    {
        GameplayManager.OnSessionStarted += OnSessionStartedAction;
    }

    void OnDisable()
    {
        GameplayManager.OnSessionStarted -= OnSessionStartedAction;
    }

    public void SetGameState(GameState state)
    {
        CurrentState = state;
    }

    void OnSessionStartedAction()
    {
        SetGameState(GameState.InGame);
    }
}
