using UnityEngine;

public class RankingPopup : MonoBehaviour
{
    [SerializeField] RankingEntryItem firstItem;
    [SerializeField] RankingEntryItem secondItem;
    [SerializeField] GameObject content;

    public void ShowOnBeginning()
    {
        MiniRankingManager miniRankingManager = Singleton<PrefabReferences>.Instance.MiniRankingManager;
        miniRankingManager.CreateLeaderboard();
        miniRankingManager.SetLeaderboard(firstItem, secondItem, false);
        content.SetActive(true);
    }

    public void ShowOnEnd()
    {
        Singleton<PrefabReferences>.Instance.MiniRankingManager.SetLeaderboard(secondItem, firstItem, true, true);
        content.SetActive(true);
    }
}
