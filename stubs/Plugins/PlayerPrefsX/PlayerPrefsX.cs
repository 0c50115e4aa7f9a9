// Stand-in for the PlayerPrefsX helper: an int array is kept as one comma-separated string under
// the same PlayerPrefs key, so PlayerPrefs.HasKey sees it.
using System;
using UnityEngine;

public static class PlayerPrefsX {
	public static int[] GetIntArray(string key) {
		string s = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null;
		if (string.IsNullOrEmpty(s)) return new int[0];
		string[] parts = s.Split(',');
		int[] a = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++) int.TryParse(parts[i], out a[i]);
		return a;
	}

	public static void SetIntArray(string key, int[] values) {
		PlayerPrefs.SetString(key, string.Join(",", values ?? new int[0]));
	}
}
