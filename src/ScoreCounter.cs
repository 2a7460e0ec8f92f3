using UnityEngine;

public class ScoreCounter : Singleton<ScoreCounter>
{
    const string TOTAL_DISTANCE_KEY = "TotalDistance";

    public int CurrentScore { get; set; }
    public int ContinueScore { get; set; }
    public int SessionCash { get; set; }

    public void SetRecordAndTotalDistance(bool report, int distance)
    {
        Singleton<PrefsDataFacade>.Instance.SetRecord(CurrentScore, report);
        PlayerPrefs.SetInt(TOTAL_DISTANCE_KEY, PlayerPrefs.GetInt(TOTAL_DISTANCE_KEY, 0) + distance);
    }
}
