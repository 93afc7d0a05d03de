using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the result screen's banner; MissionMaster destroys it when the scene ends.
/// </summary>
public class ResultAdManager : MonoBehaviour {
	private const string bannerId = "ca-app-pub-3940256099942544/6300978111";
	public static BannerView bannerView;

	public void ShowBanner(){
		bannerView = new BannerView (bannerId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest ());
	}
}
