// Stand-in for the maker's monitoring, analytics and ecommerce plug-ins (they print); not the game's code.
using UnityEngine;

namespace SelbeDor.SelfMonitoring.Errors
{
    public class Error
    {
        public static void LogEvent(string message)
        {
            Debug.Log("Error event: " + message);
        }
    }
}

namespace SelbeDor
{
    public static class Transaction
    {
        public static class Interstitial
        {
            public static class Clicked
            {
                public static void LogEvent()
                {
                    Debug.Log("Transaction event: Interstitial.Clicked");
                }
            }

            public static class Displayed
            {
                public static void LogEvent()
                {
                    Debug.Log("Transaction event: Interstitial.Displayed");
                }
            }
        }
    }
}

namespace com.selbedor.ecommerce
{
    public enum CPMAdTypes { Video, Fullscreen, Banner }
}
