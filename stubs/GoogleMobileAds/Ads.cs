// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): prints each call and keeps it in Calls.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public abstract class Ad
	{
		public static readonly List<string> Calls = new List<string>();
		readonly string adUnitId;

		protected Ad(string adUnitId) => this.adUnitId = adUnitId;

		protected void Log(string call)
		{
			string line = GetType().Name + " " + adUnitId + ": " + call;
			System.Console.WriteLine("[ads] " + line);
			Calls.Add(line);
		}

		public void LoadAd(AdRequest request) => Log("load");
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base(adUnitId) => Log("create at " + position);

		public void Hide() => Log("hide");

		public void Destroy() => Log("destroy");
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) : base(adUnitId) { }

		public void Show() => Log("show");
	}
}
