// Stand-in for the Google Mobile Ads interstitial API. There is no ad network here: LoadAd makes an ad loaded,
// Show writes a line to standard output and uses it up, and Destroy drops it.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Console.WriteLine("ad: interstitial " + adUnitId + " shown");
			loaded = false;
		}

		public void Destroy()
		{
			loaded = false;
		}
	}
}
