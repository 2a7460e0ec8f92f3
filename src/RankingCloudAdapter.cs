using UnityEngine;

public class RankingCloudAdapter : Singleton<RankingCloudAdapter>
{
    public class RankingInstance
    {
        public bool p_IsAuthenticated
        {
            get { return Social.localUser.authenticated; }
        }

        public void Login()
        {
            Social.localUser.Authenticate(success => Debug.Log("Social login: " + success));
        }

        public void ShowLeaderboards()
        {
            Social.ShowLeaderboardUI();
        }

        public void ShowAchievements()
        {
            Social.ShowAchievementsUI();
        }
    }

    public RankingInstance p_rankingInstance = new RankingInstance();
}
