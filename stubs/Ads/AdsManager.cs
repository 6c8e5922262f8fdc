// Stand-in for the ad services: no ad is shown; each call is only noted (whether the banner is up, how many
// interstitial and rewarded ads were asked for).
public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();
    public bool BannerShown { get; private set; }
    public int Interstitials { get; private set; }
    public int RewardedAds { get; private set; }

    public void ShowBanner() => BannerShown = true;
    public void HideBanner() => BannerShown = false;
    public void ShowInterstitial() => Interstitials++;
    public void ShowUnityAds() => RewardedAds++;
}
