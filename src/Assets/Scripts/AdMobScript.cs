/*
 * Sets up AdMob when the scene starts: it registers the banner and interstitial unit IDs, shows a
 * top-centred banner and preloads an interstitial. The static instance lets other scripts ask for
 * an interstitial.
 */
using admob;
using UnityEngine;
using System.Collections;

public class AdMobScript : MonoBehaviour
{
    public static AdMobScript _Inst;
    public string AdMobBannerID;
    public string AdMobInterstitialID;

    void Start()
    {
        _Inst = this;
        Admob.Instance().initAdmob(AdMobBannerID, AdMobInterstitialID);//Admob_Ad_Unit_ID
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        Admob.Instance().loadInterstitial();

    }

    IEnumerator WaitToAdInit()
    {
        while (!Admob.Instance().isInterstitialReady())
        {
            yield return new WaitForSeconds(2);
        }

        _Inst = this;
    }

    /// <summary>
    /// Shows the interstitial only if one has finished loading; otherwise it just starts a load, so
    /// this call shows nothing and a later call may show the ad.
    /// </summary>
    public void ShowInterstitial()
    {
        if (Admob.Instance().isInterstitialReady())
            Admob.Instance().showInterstitial();
        else
            Admob.Instance().loadInterstitial();
    }
}
