using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the banner on the mission list, and the interstitial that NextMission asks for.
/// </summary>
public class GoogleMobileAdManager : MonoBehaviour {
	private const string bannerId = "ca-app-pub-3940256099942544/6300978111";
	private const string interstitialId = "ca-app-pub-3940256099942544/1033173712";
	private BannerView bannerView;

	void Start () {
		bannerView = new BannerView (bannerId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest ());
	}

	public void HideBanner(){
		bannerView.Hide ();
	}

	public static void ShowInterstitial(){
		InterstitialAd interstitial = new InterstitialAd (interstitialId);
		interstitial.LoadAd (new AdRequest ());
		interstitial.Show ();
	}
}
