// Ads, free coins, Facebook, Twitter and the Heyzap test screen (jobs J14-J18), played as a player
// does, then the rules those jobs rest on.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class SocialTests
{
	static GUI.Element Drawn(string text) { return GUI.drawn.Find(e => e.text == text); }
	static int Count(string line) { return Play.Log.FindAll(l => l == line).Count; }

	// J14: the start-up ad fills its bar over loadingTime, only then can be closed, and its close
	// lets CountdownAds start the menu music and the top banner.
	[Fact]
	public void FullScreenAd_FillsThenClosesIntoMusicAndBanner()
	{
		Play.Start("Main", mobile: true);
		Assert.True(GameObject.Find("AdsBg(Clone)") != null);
		Play.Do("wait 0.5", "click 1190 70");
		float filled = Drawn("ProgressForeground").rect.width / Drawn("ProgressBackground").rect.width;
		Assert.InRange(filled, 0.4f, 0.8f);
		Assert.Null(Drawn("ButonClose"));
		Assert.Null(Drawn("NoInternetPicture"));
		Assert.True(GameObject.Find("AdsBg(Clone)") != null);

		Play.Do("wait 0.7");
		Assert.Equal(Drawn("ProgressBackground").rect.width, Drawn("ProgressForeground").rect.width);
		Play.Do("press ButonClose");
		Assert.True(GameObject.Find("AdsBg(Clone)") == null);
		Assert.True(Play.Printed("[AdMob] destroy banner ad-unit/preloader"));
		Assert.False(Play.Printed("[audio] Sounds/MenuSound plays"));
		Play.Do("wait 1.2");
		Assert.True(Play.Printed("[audio] Sounds/MenuSound plays"));
		Assert.True(Play.Printed("[AdMob] show banner ad-unit/interfaces SmartBanner at Center offset 0,0"));
		Assert.True(AdvertisementManager.showBannerAdd);
		NoException();
	}

	// J14 offline branch: the no-internet picture shows over the ad, which still closes.
	[Fact]
	public void FullScreenAd_Offline_ShowsNoInternetPicture()
	{
		Play.Start("Main", mobile: true, offline: true);
		Play.Do("wait 1.2");
		Assert.NotNull(Drawn("NoInternetPicture"));
		Play.Do("press ButonClose", "wait 0.1");
		Assert.True(GameObject.Find("AdsBg(Clone)") == null);
		Assert.Null(Drawn("NoInternetPicture"));
	}

	// J14 with --ad-buttons, after the start-up ad: banner shown and closed once (CloseBannerAds
	// acts only while one shows), interstitial loaded, full-screen ad shown again.
	[Fact]
	public void AdGuiButtons_ShowAndCloseBannerOnce_LoadInterstitial()
	{
		Play.Start("Main", mobile: true, adButtons: true);
		Play.Do("wait 1.2", "press ButonClose", "wait 1.2");
		Assert.Null(Drawn("ProgressBackground"));
		Play.Do("press Show Banner Ads");
		Assert.True(Play.Printed("[AdMob] show banner ad-unit/in-game Banner at Top offset 0,10"));
		Play.Do("press Close ads", "press Close ads");
		Assert.Equal(1, Count("[AdMob] destroy banner ad-unit/in-game"));
		Assert.False(AdvertisementManager.showBannerAdd);
		Play.Do("press Show Interstitial");
		Assert.True(AdmobAd.Instance().interstitialLoaded);
		Play.Do("press Show Full Screen Add", "wait 0.1");
		Assert.Equal(2, Count("[AdMob] show banner ad-unit/preloader SmartBannerPortrait at Fullscreen offset 0,0"));
		Assert.NotNull(Drawn("ProgressForeground"));
		Assert.False(AdvertisementManager.fullAdClose);
		NoException();
	}

	// J15 on both builds: the rewarded video watched to the end gives 20 coins once and refreshes
	// the upgrade labels (the next price turns from red to white).
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void GetFreeCoins_FinishedVideoGives20CoinsOnce(bool mobile)
	{
		string prefs = Play.PrefsFile("FirstTime=0", "totalCoinsForSpent=3", "motorUpgrade=0", "rotiUpgrade=0", "caroserieUpgrade=0");
		Play.Start("Main", mobile: mobile, prefs: prefs);
		if (mobile) Play.Do("wait 1.2", "press ButonClose");
		Play.Do("wait 3.5", "tap button_Continue", "wait 3");
		Renderer price = Play.Find<Renderer>("EnginePrice");
		Assert.Equal(Color.red, price.material.color);

		Play.Do("tap GetFreeCoins", "wait 0.5");
		Assert.True(Play.Printed("[Heyzap] showing incentivized ad (default)"));
		Assert.Equal(23, Play.General.totalCoinsForSpent);
		Assert.Equal("23", Play.Find<TextMesh>("CoinsTotal").text);
		Assert.Equal(Color.white, price.material.color);
		Play.Do("wait 1");
		Assert.Equal(23, Play.General.totalCoinsForSpent);
		NoException();
	}

	// J15 rule: no reward unless the video completes (offline the show fails).
	[Fact]
	public void GetFreeCoins_FailedVideoGivesNothing()
	{
		Play.Start("Main", prefs: Play.PrefsFile("FirstTime=0", "totalCoinsForSpent=3"), offline: true);
		Play.Do("wait 3.5", "tap button_Continue", "wait 3", "tap GetFreeCoins", "wait 1");
		Assert.True(Play.Printed("[Heyzap] incentivized ad (default) failed: network unreachable"));
		Assert.Equal(3, Play.General.totalCoinsForSpent);
	}

	// J16: FbTestClass's buttons drive each FbFunctions call; the first signs in (init, login,
	// then the call that waited), the rest run signed in; results land in the debug log.
	[Fact]
	public void FbTestScreen_EachButtonGetsItsResult()
	{
		Play.Start("FbTest");
		FbTestClass screen = Play.Find<FbTestClass>("GeneralScript");
		Play.Do("press Share", "wait 0.3");
		string log = FbFunctions.logMessage;
		Assert.True(FB.IsLoggedIn);
		int init = log.IndexOf("FB.Init completed"), login = log.IndexOf("Login was successful"), feed = log.IndexOf("Fb Feed Success");
		Assert.True(init > 0 && login > init && feed > login, log);
		Assert.Contains("Share Success", log);

		Play.Do("press Clear", "press LoadFriends", "wait 0.5", "press Page Liked?", "wait 0.3", "press LoadInfo", "wait 0.5",
			"press Invite", "wait 0.3", "type 1234", "press SubmitScore", "wait 0.3");
		log = FbFunctions.logMessage;
		Assert.DoesNotContain("FB.Init", log);
		Assert.Contains("FRIENDS \n Maria Pop 3400\n Dan Ionescu 0\n Ioana Radu 2100", log);
		foreach (MeshRenderer friend in screen.friendsPictures) Assert.NotNull(friend.material.mainTexture);
		Assert.Contains("IS LIKED -> True", log);
		Assert.Contains("Username: Alex Driver score 1250", log);
		Assert.NotNull(screen.userPicture.material.mainTexture);
		Assert.Contains("Invite Complete -> result:True", log);
		Assert.Contains("Score submited: 1234", log);
		Assert.Contains("Post Score Result {\"success\":true}", log);
		Play.Do("press Clear", "press LoadInfo", "wait 0.5");
		Assert.Contains("score 1234", FbFunctions.logMessage);

		Play.Do("press Logout");
		Assert.False(FB.IsLoggedIn);
		Play.Do("press Hide", "wait 0.1");
		Assert.False(screen.all.activeSelf);
		Assert.Null(Drawn("Share"));
		Play.Do("press Hide", "wait 0.1");
		Assert.True(screen.all.activeSelf);
		Assert.NotNull(Drawn("Share"));
		NoException();
	}

	// J16 rule: an empty, non-numeric or zero score is not sent.
	[Fact]
	public void FbSubmitScore_EmptyZeroOrNonNumericNotSent()
	{
		Play.Start("FbTest");
		Play.Do("press SubmitScore", "type 0", "press SubmitScore", "type abc", "press SubmitScore", "wait 0.3");
		Assert.DoesNotContain("Submit Score", FbFunctions.logMessage);
		Assert.False(Play.Printed("[FB] API POST /me/scores"));
	}

	// J16 error path: a failed login raises the error event and drops the calls that waited for it
	// (a later login does not replay them); later calls fail at once while offline.
	[Fact]
	public void FbLoginFailure_RaisesErrorAndDropsWaitingCalls()
	{
		Play.Start("FbTest", offline: true);
		Play.Do("press Share", "wait 0.3");
		Assert.Contains("Error on facebook call\n Login error", FbFunctions.logMessage);
		Play.Do("press LoadInfo", "wait 0.3");
		Assert.Contains("No Internet Connection", FbFunctions.logMessage);
		Assert.Equal(1, Count("[FB] Login -> error: Network unreachable"));

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Play.Do("press Page Liked?", "wait 0.3");
		Assert.Contains("IS LIKED -> True", FbFunctions.logMessage);
		Assert.DoesNotContain(Play.Log, l => l.StartsWith("[FB] Feed"));
		Assert.DoesNotContain("Share Success", FbFunctions.logMessage);
		NoException();
	}

	// J16 error path signed in: with the network gone, the friends still load without their
	// pictures, the invite reports not sent and the like check raises the error event.
	[Fact]
	public void FbCallsFailingAfterLogin_ReportFailure()
	{
		Play.Start("FbTest");
		Play.Do("press Share", "wait 0.3", "press Clear", "press LoadFriends");
		Application.internetReachability = NetworkReachability.NotReachable;
		Play.Do("press Invite", "wait 0.3", "press Page Liked?", "wait 0.3");
		Assert.Contains("FRIENDS \n Maria Pop 3400\n Dan Ionescu 0\n Ioana Radu 2100", FbFunctions.logMessage);
		Assert.Contains("Invite Complete -> result:False", FbFunctions.logMessage);
		Assert.Contains("Error on facebook call\n Error Like Page Response", FbFunctions.logMessage);
		NoException();
	}

	// J16 like a page: the app link first; when the app is left within a second no web page
	// follows and the return rechecks the like; when not, the web page opens.
	[Fact]
	public void FbLikeNow_AppLinkThenWebPageOnlyWhenAppNotLeft()
	{
		Play.Start("FbTest");
		Play.Do("press Like now", "pause", "wait 1.5");
		Assert.True(Play.Printed("[OpenURL] fb://profile/YOUR_PAGE_ID"));
		Play.Do("resume", "wait 1.5");
		Assert.Contains("IS LIKED -> True", FbFunctions.logMessage);
		Assert.False(Play.Printed("[OpenURL] https://www.facebook.com/YOUR_PAGE_ID"));

		Play.Do("press Like now", "wait 1.5");
		Assert.Equal(2, Count("[OpenURL] fb://profile/YOUR_PAGE_ID"));
		Assert.Equal(1, Count("[OpenURL] https://www.facebook.com/YOUR_PAGE_ID"));
	}

	// J16 and J17 on the phone's title: FacebookBtn shares the game; TwitterBtn posts the message
	// with the store link and the post shows the confirm popup for 2 s.
	[Fact]
	public void TitleShareButtons_OnMobile_PostAndConfirm()
	{
		Play.Start("Main", mobile: true);
		Play.Do("wait 1.2", "press ButonClose", "wait 3", "tap FacebookBtn", "wait 0.3");
		Assert.Contains(Play.Log, l => l.StartsWith("[FB] Feed") && l.Contains("on Google Play for Free"));
		Assert.True(Play.Printed("[GA] FB: Succes"));

		Play.Do("tap TwitterBtn", "wait 0.2");
		Assert.Contains(Play.Log, l => l.StartsWith("[Twitter] @player posted message \"Check out the endless off-road racing paths as you download and play")
			&& l.Contains("\" with link https://play.google.com/store/apps/details?id="));
		GameObject popup = GameObject.Find("ConfirmPopup(Clone)");
		Assert.True(popup != null);
		Assert.Equal("Main Camera", popup.transform.parent.name);
		Play.Do("wait 2");
		Assert.True(GameObject.Find("ConfirmPopup(Clone)") == null);
		NoException();
	}

	// J17: TwitterSNSTest's buttons (drawn with two-line labels, so clicked at their places).
	[Fact]
	public void TwitterTestScreen_EachButtonActs()
	{
		Play.Start("TwitterTest");
		Play.Do("click 300 180", "click 100 40", "click 300 40", "click 500 40", "click 100 110", "wait 0.2", "click 300 110",
			"click 300 180", "click 100 180", "click 300 180", "click 500 110");
		List<string> twitter = Play.Log.FindAll(l => l.StartsWith("[Twitter]") || l.StartsWith("TwitterSNS"));
		Assert.Equal("TwitterSNS.Instance().IsUserLoggedIn(): False", twitter[0]);
		Assert.Equal("[Twitter] logged in as @player", twitter[1]);
		Assert.StartsWith("[Twitter] @player posted message \"This is a test message.", twitter[2]);
		Assert.Matches("^\\[Twitter\\] @player posted message \"Cool unity3d plugins here\\..*\" with link http://www.neatplug.com$", twitter[3]);
		Assert.Equal("[Twitter] @player posted screenshot \"ScreenShot Description\"", twitter[4]);
		Assert.StartsWith("[Twitter] @player posted image of", twitter[5]);
		Assert.Equal("[Twitter] follow @neatplug", twitter[6]);
		Assert.Equal("TwitterSNS.Instance().IsUserLoggedIn(): True", twitter[7]);
		Assert.Equal("[Twitter] logged out", twitter[8]);
		Assert.Equal("TwitterSNS.Instance().IsUserLoggedIn(): False", twitter[9]);
		Assert.Equal("[Twitter] logged in as @player", twitter[10]);
		Play.Do("key Escape");
		Assert.True(Play.Printed("[Quit]"));
		NoException();
	}

	// J18: Heyzaptest's buttons; each listener state lands in the message, Play shows only while
	// its ad is available, Clear empties the message; offline a fetch fails as "fetched_failed".
	[Fact]
	public void HeyzapTestScreen_ListenerStatesAndPlayOnlyWhenAvailable()
	{
		Play.Start("HeyzapTest");
		Play.Do("press Show Interstitioal", "wait 0.2", "press Hide Interstitioal", "wait 0.1");
		Assert.Null(Drawn("Play Video"));
		Play.Do("press Get Video", "wait 0.1", "press Play Video", "wait 0.2");
		Assert.Null(Drawn("Play Video"));
		Play.Do("press Get Reward", "wait 0.1");
		GUI.Element play = Drawn("Play Video");
		Assert.Equal(144, play.rect.y);
		Play.Do("press Play Video", "wait 0.2");
		string message = GUI.drawn.Find(e => e.kind == "label").text;
		Assert.Equal("null\n listener interstitial show\n listener interstitial hide\n in listener video available\n in listener video show\n in listener video hide"
			+ "\n in listener reward available\n in listener reward show\n in listener reward incentivized_result_complete\n I have the reward\n in listener reward hide", message);
		Assert.True(Play.Printed("[Heyzap] hide interstitial ad"));
		Play.Do("press Clear", "wait 0.1");
		Assert.Equal("", GUI.drawn.Find(e => e.kind == "label").text);

		Play.Start("HeyzapTest", offline: true);
		Play.Do("press Get Video", "wait 0.1");
		Assert.Equal("null\n in listener video fetched_failed", GUI.drawn.Find(e => e.kind == "label").text);
	}
}
