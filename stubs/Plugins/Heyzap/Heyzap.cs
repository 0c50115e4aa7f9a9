// Stand-in for the Heyzap ads SDK: show plays the ad whether fetched or not; the listener current
// at delivery hears "show", "incentivized_result_complete" (rewarded ads), "hide", one a frame from
// the next frame on; fetch gives "available"; offline, show gives "failed" and fetch "fetched_failed".
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;

	public static void start(string publisherId, int flags) { Engine.Print("[Heyzap] start " + publisherId); }
}

public class HZInterstitialAd {
	public delegate void AdDisplayListener(string adState, string adTag);
	static HZAdKind kind;
	static HZAdKind ad { get { return kind ?? (kind = new HZAdKind("interstitial", false)); } }

	public static void setDisplayListener(AdDisplayListener l) { ad.listener = l == null ? null : new Action<string, string>(l); }
	public static void show(string tag) { ad.Show(tag); }
	public static void hide() { ad.Hide(); }
}

public class HZVideoAd {
	public delegate void AdDisplayListener(string adState, string adTag);
	static HZAdKind kind;
	static HZAdKind ad { get { return kind ?? (kind = new HZAdKind("video", false)); } }

	public static void setDisplayListener(AdDisplayListener l) { ad.listener = l == null ? null : new Action<string, string>(l); }
	public static void show(string tag) { ad.Show(tag); }
	public static void fetch(string tag) { ad.Fetch(tag); }
	public static bool isAvailable(string tag) { return ad.available.Contains(tag); }
}

public class HZIncentivizedAd {
	public delegate void AdDisplayListener(string adState, string adTag);
	static HZAdKind kind;
	static HZAdKind ad { get { return kind ?? (kind = new HZAdKind("incentivized", true)); } }

	public static void setDisplayListener(AdDisplayListener l) { ad.listener = l == null ? null : new Action<string, string>(l); }
	public static void show(string tag) { ad.Show(tag); }
	public static void fetch(string tag) { ad.Fetch(tag); }
	public static bool isAvailable(string tag) { return ad.available.Contains(tag); }
}

// What the three ad kinds share.
class HZAdKind {
	public Action<string, string> listener;
	public HashSet<string> available = new HashSet<string>();
	string kind, shownTag;
	bool rewarded, showing;
	int run;

	public HZAdKind(string kind, bool rewarded) { this.kind = kind; this.rewarded = rewarded; }

	static bool Offline { get { return Application.internetReachability == NetworkReachability.NotReachable; } }

	public void Show(string tag) {
		available.Remove(tag);
		run++;
		if (Offline) {
			Engine.Print("[Heyzap] " + kind + " ad (" + tag + ") failed: network unreachable");
			Send(tag, run, "failed");
			return;
		}
		Engine.Print("[Heyzap] showing " + kind + " ad (" + tag + ")");
		showing = true;
		shownTag = tag;
		if (rewarded) Send(tag, run, "show", "incentivized_result_complete", "hide");
		else Send(tag, run, "show", "hide");
	}

	// Closes a showing ad at once: its remaining states are dropped and "hide" follows.
	public void Hide() {
		Engine.Print("[Heyzap] hide " + kind + " ad");
		if (!showing) return;
		run++;
		Send(shownTag, run, "hide");
	}

	public void Fetch(string tag) {
		Engine.Print("[Heyzap] fetch " + kind + " ad (" + tag + ")" + (Offline ? " failed: network unreachable" : ""));
		Send(tag, 0, Offline ? "fetched_failed" : "available");
	}

	// One state a frame; a show sequence (r > 0) stops when a later show or hide started another.
	void Send(string tag, int r, params string[] states) { Deliver(tag, r, states, 0); }

	void Deliver(string tag, int r, string[] states, int i) {
		Engine.Later(() => {
			if (r > 0 && r != run) return;
			string state = states[i];
			if (state == "available") available.Add(tag);
			if (state == "hide") showing = false;
			if (listener != null) listener(state, tag);
			if (i + 1 < states.Length) Deliver(tag, r, states, i + 1);
		});
	}
}
