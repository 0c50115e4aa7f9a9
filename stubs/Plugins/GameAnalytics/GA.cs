// Stand-in for the GameAnalytics SDK: a design event is printed as "[GA] name".
using UnityEngine;

public static class GA {
	public static class API {
		public static class Design {
			public static void NewEvent(string name) { Engine.Print("[GA] " + name); }
		}
	}
}
