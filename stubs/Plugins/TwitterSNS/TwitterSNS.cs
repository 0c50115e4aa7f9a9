// Stand-in for the TwitterSNS plugin: sign-in state in a TwitterSNSLib session; a post
// signs in when needed, prints what is posted and raises TwitterSNSAgent.OnMessagePosted on the
// next frame; offline it prints the failure and raises nothing.
using System;
using UnityEngine;
using TwitterSNSLib;

namespace TwitterSNSLib {
	public class TwitterSession {
		public bool loggedIn;
		public string userName = "player";
	}
}

public class TwitterSNS {
	static TwitterSNS instance;
	TwitterSession session = new TwitterSession();

	public static TwitterSNS Instance() {
		if (instance == null) instance = new TwitterSNS();
		return instance;
	}

	static bool Offline { get { return Application.internetReachability == NetworkReachability.NotReachable; } }

	public void Login() {
		if (Offline) { Engine.Print("[Twitter] login failed: network unreachable"); return; }
		// Signs in at once as "player" with no user action, while a real Twitter sign-in needs the
		// user to authorize the app.
		session.loggedIn = true;
		Engine.Print("[Twitter] logged in as @" + session.userName);
	}

	public void Logout() {
		session.loggedIn = false;
		Engine.Print("[Twitter] logged out");
	}

	public bool IsUserLoggedIn() { return session.loggedIn; }

	public void PostMessage(string message) { Post("message \"" + message + "\""); }
	public void PostMessage(string message, string link) { Post("message \"" + message + "\" with link " + link); }
	public void PostScreenShot(string description) { Post("screenshot \"" + description + "\""); }
	public void PostImage(byte[] bytes, string description) { Post("image of " + (bytes == null ? 0 : bytes.Length) + " bytes \"" + description + "\""); }

	public void FollowUser(string name) {
		Engine.Print(Offline ? "[Twitter] follow @" + name + " failed: network unreachable" : "[Twitter] follow @" + name);
	}

	void Post(string what) {
		if (Offline) { Engine.Print("[Twitter] post failed (network unreachable): " + what); return; }
		if (!session.loggedIn) Login();
		Engine.Print("[Twitter] @" + session.userName + " posted " + what);
		Engine.Later(TwitterSNSAgent.Posted);
	}
}

public static class TwitterSNSAgent {
	public static event Action OnMessagePosted;

	internal static void Posted() { if (OnMessagePosted != null) OnMessagePosted(); }
}
