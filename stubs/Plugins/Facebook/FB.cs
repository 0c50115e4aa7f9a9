// Stand-in for the Facebook SDK: FB answers each call through FBResult on a later frame, from a
// small graph (graph.json, shipped beside this file) that the game's posts change (scores,
// requests); a friend with no score has never posted one. Offline every call fails with an Error
// (Text the error body {"error":{"message":...}}); each call prints a "[FB] ..." line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using Facebook.MiniJSON;

public delegate void FacebookDelegate(FBResult result);

public enum HttpMethod { GET, POST }

public class FBResult {
	public string Text;
	public string Error;
	public FBResult(string text, string error) { Text = text; Error = error; }
}

public static class FB {
	static Dictionary<string, object> graph;
	static bool loggedIn;
	static int posts;

	public static bool IsLoggedIn { get { return loggedIn; } }
	public static string UserId { get { return loggedIn ? (string)User["id"] : ""; } }
	public static string AppId { get { return (string)Graph["appId"]; } }

	static Dictionary<string, object> Graph {
		get {
			if (graph == null)
				using (StreamReader r = new StreamReader(typeof(FB).Assembly.GetManifestResourceStream("graph.json")))
					graph = (Dictionary<string, object>)Json.Deserialize(r.ReadToEnd());
			return graph;
		}
	}
	static Dictionary<string, object> User { get { return (Dictionary<string, object>)Graph["user"]; } }
	static List<object> L(string key) { return (List<object>)Graph[key]; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity) {
		Engine.Print("[FB] Init app " + AppId);
		// onHideUnity is never called in this stub, whereas the Facebook SDK calls it when one of
		// its overlays hides or shows the game.
		Engine.Later(() => { if (onInitComplete != null) onInitComplete(); });
	}

	public static void Login(string scope, FacebookDelegate callback) {
		if (Failed("Login", callback, false)) return;
		// Signs in at once and grants every scope asked for, while the SDK opens a login dialog in
		// which the user may decline.
		loggedIn = true;
		Answer("Login (" + scope + ") as " + User["name"], callback, J(Obj("access_token", "token-" + User["id"], "user_id", User["id"], "granted_scopes", scope)));
	}

	public static void Logout() {
		loggedIn = false;
		Engine.Print("[FB] Logout");
	}

	public static void Feed(string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, FacebookDelegate callback) {
		if (Failed("Feed", callback, true)) return;
		// Posts at once, without the feed dialog the SDK opens; ids are the user id, an underscore
		// and a count of this run's posts, so the first is the user id followed by "_1".
		string id = User["id"] + "_" + (++posts);
		Answer("Feed " + id + ": " + linkName + " - " + linkCaption + " " + link, callback, J(Obj("id", id)));
	}

	public static void AppRequest(string message, string title = "", FacebookDelegate callback = null) {
		if (Failed("AppRequest", callback, true)) return;
		// Every friend in the graph gets the request and no dialog appears, while the SDK lets the
		// user choose the recipients in a request dialog.
		List<object> to = new List<object>();
		foreach (Dictionary<string, object> f in L("friends")) to.Add(f["id"]);
		List<object> requests = L("requests");
		string id = "request_" + (requests.Count + 1);
		requests.Add(Obj("id", id, "title", title, "message", message, "to", to));
		Answer("AppRequest " + id + " \"" + title + ": " + message + "\" to " + to.Count + " friends", callback, J(Obj("request", id, "to", to)));
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null) {
		string what = "API " + method + " " + query;
		if (Failed(what, callback, true)) return;
		string text = Query(query, method, formData);
		Answer(what, callback, text, text == null ? "Unsupported query: " + query : null);
	}

	// The graph's answer to a query, or null when the stand-in does not know it.
	static string Query(string query, HttpMethod method, Dictionary<string, string> form) {
		string path = query.TrimStart('/');
		Dictionary<string, string> args = new Dictionary<string, string>();
		int q = path.IndexOf('?');
		if (q >= 0) {
			foreach (string kv in path.Substring(q + 1).Split('&')) {
				int e = kv.IndexOf('=');
				if (e > 0) args[kv.Substring(0, e)] = kv.Substring(e + 1);
			}
			path = path.Substring(0, q);
		}
		string arg;
		if (method == HttpMethod.POST) {
			long score;
			if (path != "me/scores" || form == null || !form.TryGetValue("score", out arg) || !long.TryParse(arg, out score)) return null;
			User["score"] = score;
			return J(Obj("success", true));
		}
		if (path == "me") return J(Obj("id", User["id"], "name", User["name"]));
		List<object> data = new List<object>();
		if (path == "me/likes") {
			foreach (Dictionary<string, object> p in L("likes"))
				if (!args.TryGetValue("target_id", out arg) || arg == (string)p["id"]) data.Add(Obj("name", p["name"], "id", p["id"]));
			return J(Obj("data", data));
		}
		if (path == "me/friends") {
			int limit;
			if (!args.TryGetValue("limit", out arg) || !int.TryParse(arg, out limit)) limit = int.MaxValue;
			foreach (Dictionary<string, object> f in L("friends")) {
				if (data.Count == limit) break;
				Dictionary<string, object> friend = Obj("id", f["id"], "name", f["name"]);
				if (f.ContainsKey("score")) friend["score"] = Obj("data", new List<object> { Obj("score", f["score"]) });
				data.Add(friend);
			}
			return J(Obj("data", data));
		}
		if (path == AppId + "/scores") {
			List<object> people = new List<object>(L("friends"));
			people.Add(User);
			foreach (Dictionary<string, object> p in people)
				if (p.ContainsKey("score")) data.Add(Obj("score", p["score"], "user", Obj("id", p["id"], "name", p["name"])));
			data.Sort((a, b) => Convert.ToInt64(((Dictionary<string, object>)b)["score"]).CompareTo(Convert.ToInt64(((Dictionary<string, object>)a)["score"])));
			return J(Obj("data", data));
		}
		string[] parts = path.Split('/');
		// Every known id gets the same blank image and the width and height are ignored, whereas
		// the Graph API answers with that user's own picture at the asked size.
		if (parts.Length == 2 && parts[1] == "picture" && Known(parts[0])) return J(Obj("data", Obj("url", PictureUrl())));
		return null;
	}

	static bool Known(string id) {
		if (id == "me" || id == (string)User["id"]) return true;
		foreach (Dictionary<string, object> f in L("friends")) if (id == (string)f["id"]) return true;
		return false;
	}

	// A blank 1x1 PNG written once into the temp folder, for WWW to load.
	static string PictureUrl() {
		string file = Path.Combine(Path.GetTempPath(), "fb-stand-in-picture.png");
		if (!File.Exists(file)) File.WriteAllBytes(file, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
		return "file://" + file;
	}

	// Offline, or signed out when the call needs a user: answers the error and returns true.
	static bool Failed(string what, FacebookDelegate callback, bool needsLogin) {
		string error = Application.internetReachability == NetworkReachability.NotReachable ? "Network unreachable"
			: needsLogin && !loggedIn ? "Not logged in" : null;
		if (error == null) return false;
		Answer(what, callback, null, error);
		return true;
	}

	static void Answer(string what, FacebookDelegate callback, string text, string error = null) {
		Engine.Print("[FB] " + what + (error == null ? "" : " -> error: " + error));
		// A failure carries the Graph API's error body as its Text, as the real service answers.
		FBResult result = error == null ? new FBResult(text, null) : new FBResult(J(Obj("error", Obj("message", error))), error);
		Engine.Later(() => { if (callback != null) callback(result); });
	}

	static Dictionary<string, object> Obj(params object[] kv) {
		Dictionary<string, object> d = new Dictionary<string, object>();
		for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
		return d;
	}

	static string J(object o) { return JsonSerializer.Serialize(o); }
}

public static class Util {
	public static void Log(string message) { Engine.Print("[FB] " + message); }
	public static void LogError(string message) { Engine.Print("[FB] error: " + message); }

	public static string GetPictureURL(string id, int width, int height) {
		return "/" + id + "/picture?width=" + width + "&height=" + height + "&redirect=false";
	}

	public static string DeserializePictureURLString(string text) {
		return Get(Get(Json.Deserialize(text), "data"), "url") as string;
	}

	public static List<object> DeserializeScores(string text) {
		return Get(Json.Deserialize(text), "data") as List<object> ?? new List<object>();
	}

	static object Get(object o, string key) {
		Dictionary<string, object> d = o as Dictionary<string, object>;
		object v;
		return d != null && d.TryGetValue(key, out v) ? v : null;
	}
}
