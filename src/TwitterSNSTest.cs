/*
 * Draws eight test buttons in three rows, each calling one TwitterSNS.Instance() action. The
 * actions post text with or without a link, post a screenshot, download and post an image, follow
 * a user, log in, log out, and log whether a user is logged in. Escape quits the application.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using TwitterSNSLib;

public class TwitterSNSTest : MonoBehaviour {
	
	/// <summary>
	/// Three buttons with 10-pixel margins and gaps fit across the shorter screen side: 40 pixels
	/// are taken off and the rest is split by three. For example, a 640 by 1136 screen gives 200
	/// per button.
	/// </summary>
	private float _buttonWidth = (Mathf.Min( Screen.height, Screen.width ) - 40) / 3.0f;
	private float _buttonHeight = 60.0f;
	
	void OnGUI() {
		
		// Columns start at 10, 20+width and 30+2*width, and rows at 10, 80 and 150, leaving 10
		// pixels under each 60-pixel button. Random.value makes each test message differ.
		if( GUI.Button(new Rect(10,10,_buttonWidth,_buttonHeight), "Post Message\n(Without Link)") ) {
			TwitterSNS.Instance().PostMessage ("This is a test message. (TEST MSGID: " + Random.value +")");
		}

		if( GUI.Button(new Rect(20+_buttonWidth,10,_buttonWidth,_buttonHeight), "Post Message\n(With Link)") ) {
			TwitterSNS.Instance().PostMessage ("Cool unity3d plugins here. (TEST MSGID: " + Random.value +")" , "http://www.neatplug.com");
		}
		
		if( GUI.Button(new Rect(30+2*_buttonWidth,10,_buttonWidth,_buttonHeight), "Post ScreenShot") ) {
			TwitterSNS.Instance().PostScreenShot("ScreenShot Description");
		}
		
		if( GUI.Button(new Rect(10,80,_buttonWidth,_buttonHeight), "Post Image") ) {
			StartCoroutine( LoadImageFromWeb("http://www.neatplug.com/img/neatplug-app-icon.png") );
		}
		
		if( GUI.Button(new Rect(20+_buttonWidth,80,_buttonWidth,_buttonHeight), "Follow User") ) {
			TwitterSNS.Instance().FollowUser("neatplug");
		}
		
		if( GUI.Button(new Rect(30+2*_buttonWidth,80,_buttonWidth,_buttonHeight), "Login") ) {
			TwitterSNS.Instance().Login();
		}
		
		if( GUI.Button(new Rect(10,150,_buttonWidth,_buttonHeight), "Logout") ) {
			TwitterSNS.Instance().Logout();
		}
		
		if( GUI.Button(new Rect(20+_buttonWidth,150,_buttonWidth,_buttonHeight), "Is User Logged In?") ) {
			Debug.Log("TwitterSNS.Instance().IsUserLoggedIn(): " + TwitterSNS.Instance().IsUserLoggedIn() );
		}
		
	}
	
	void Update() {
		// Quit the game when we press escape
        if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
	
	/// <summary>
	/// Yields until the WWW request completes, then hands the downloaded bytes to PostImage. The
	/// Post Image button starts this as a coroutine.
	/// </summary>
	IEnumerator LoadImageFromWeb( string url )
	{
		WWW www = new WWW( url );
		yield return www;
		
		byte[] imgBytes = www.bytes;
		
		TwitterSNS.Instance().PostImage( imgBytes, "Image description");
	}
	
}
