// Stand-ins for the outside services: the ad banner (Google Mobile Ads and its demo script), analytics
// (Google Analytics) and Unity's standard-assets image effect ColorCorrectionCurves. They keep what they
// are told and serve nothing.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>A banner that keeps whether it shows; no ad is served.</summary>
	public class BannerView
	{
		public bool isShown;
		public void Show() { isShown = true; }
		public void Hide() { isShown = false; }
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	public static readonly GoogleMobileAds.Api.BannerView banner = new GoogleMobileAds.Api.BannerView();
	public static void ShowBanner() { banner.Show(); }
	public static void HideBanner() { banner.Hide(); }
}

public static class GoogleAnalytics
{
	/// <summary>The screen titles logged, in order.</summary>
	public static readonly List<string> screens = new List<string>();
	public static void LogScreen(string title) { screens.Add(title); }
}

/// <summary>The image effect; it does nothing here.</summary>
public class ColorCorrectionCurves : MonoBehaviour { }
