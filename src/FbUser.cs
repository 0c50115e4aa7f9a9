/*
 * Plain data holder pairing a user id and name with a texture and score.
 */
using UnityEngine;

public class FbUser {
	public string id;
	public string name;
	public Texture2D texture;
	public int score;
}
