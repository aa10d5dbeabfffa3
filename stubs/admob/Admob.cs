// Stand-in for the AdMob plug-in: no ad network is reached. It keeps what the game asked of it (the ids,
// the banner and where, the interstitials loaded and shown) for the host to read.
namespace admob
{
    public enum AdSize { Banner }

    public enum AdPosition { TOP_CENTER }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        public string BannerId, InterstitialId;
        public AdPosition? BannerPosition;
        public int InterstitialsLoaded, InterstitialsShown;
        bool ready;

        public static Admob Instance()
        {
            return instance;
        }

        public void initAdmob(string bannerId, string interstitialId)
        {
            BannerId = bannerId;
            InterstitialId = interstitialId;
        }

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            BannerPosition = position;
        }

        public void loadInterstitial()
        {
            InterstitialsLoaded++;
            // Ready at once in this stub; real loading finishes later, asynchronously.
            ready = true;
        }

        public bool isInterstitialReady()
        {
            return ready;
        }

        public void showInterstitial()
        {
            InterstitialsShown++;
            ready = false;
        }
    }
}
