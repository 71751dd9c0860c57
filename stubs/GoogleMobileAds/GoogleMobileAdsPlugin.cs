// Stand-in for the Google Mobile Ads plugin: no ads are served; it keeps whether the banner is
// shown and prints each change.
using System;
using UnityEngine;

public static class GoogleMobileAdsPlugin {

	public static bool bannerShown;

	public static void ShowBannerView(){
		if(!bannerShown)
			Console.WriteLine("banner shown");
		bannerShown = true;
	}

	public static void HideBannerView(){
		if(bannerShown)
			Console.WriteLine("banner hidden");
		bannerShown = false;
	}
}

public class Banner : MonoBehaviour {

	public void HideBanner(){
		GoogleMobileAdsPlugin.HideBannerView();
	}

	public void DestroyBanner(){
		GoogleMobileAdsPlugin.HideBannerView();
		Console.WriteLine("banner destroyed");
	}
}
