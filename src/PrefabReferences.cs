using UnityEngine;

public class PrefabReferences : Singleton<PrefabReferences>
{
    [SerializeField] Transform player;
    [SerializeField] Camera mainCamera;
    [SerializeField] BillboardSystem billboardSystem;
    [SerializeField] CustomRankingManager customRankingManager;
    [SerializeField] MiniRankingManager miniRankingManager;
    [SerializeField] RankingPopup rankingPopup;
    [SerializeField] GameSceneManager gameSceneManager;
    [SerializeField] WorldPopups worldPopups;

    public Transform Player { get { return player; } }
    public Camera Camera { get { return mainCamera; } }
    public BillboardSystem BillboardSystem { get { return billboardSystem; } }
    public CustomRankingManager CustomRankingManager { get { return customRankingManager; } }
    public MiniRankingManager MiniRankingManager { get { return miniRankingManager; } }
    public RankingPopup RankingPopup { get { return rankingPopup; } }
    public GameSceneManager GameSceneManager { get { return gameSceneManager; } }
    public WorldPopups WorldPopups { get { return worldPopups; } }
}
