// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost), the ad network the game starts at launch.
// No ad service is reached here: the SDK object is made, and no ad is ever cached or shown.
namespace ChartboostSDK
{
    public class Chartboost
    {
        private static Chartboost _instance;

        public static Chartboost Create()
        {
            if (_instance == null)
            {
                _instance = new Chartboost();
            }
            return _instance;
        }

        public static void setAutoCacheAds(bool autoCacheAds)
        {
        }
    }
}
