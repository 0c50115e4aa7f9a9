// Stand-in for the AdMob ads plugin: records the banner shown (its id) and the interstitial
// loaded, and prints what is shown and destroyed.
using UnityEngine;

public class AdmobAd {
	public enum BannerAdType { Banner, BANNER, SmartBanner, SmartBannerPortrait }
	public enum AdLayout { Top, Bottom, Center, BOTTOM_LEFT, Fullscreen }

	public static string bannerPreloader = "ad-unit/preloader";
	public static string bannerInterfaces = "ad-unit/interfaces";
	public static string bannerInGame = "ad-unit/in-game";
	public static string bannerLoadLevel = "ad-unit/load-level";

	static AdmobAd instance;

	public string adUnitId;
	public string bannerId;
	public bool interstitialLoaded;

	public static AdmobAd Instance() {
		if (instance == null) instance = new AdmobAd();
		return instance;
	}

	public void Init(string id) { adUnitId = id; }

	public void LoadBannerAd(BannerAdType type, AdLayout layout) { LoadBannerAd(type, layout, Vector2.zero, false); }

	public void LoadBannerAd(BannerAdType type, AdLayout layout, Vector2 offset, bool isTesting) {
		bannerId = adUnitId;
		Engine.Print("[AdMob] show banner " + bannerId + " " + type + " at " + layout + " offset " + offset.x + "," + offset.y);
	}

	public void DestroyBannerAd() {
		Engine.Print("[AdMob] destroy banner " + (bannerId ?? "(none)"));
		bannerId = null;
	}

	public void LoadInterstitialAd(bool isTesting) {
		// Marked as loaded at once and nothing is fetched in this stub, while the real plugin
		// loads the interstitial over the network and finishes later.
		interstitialLoaded = true;
		Engine.Print("[AdMob] load interstitial " + adUnitId);
	}
}
