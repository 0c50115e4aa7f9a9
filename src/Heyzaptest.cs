/*
 * Test screen for Heyzap ads: Start starts the SDK with the Inspector id and registers
 * interstitial, video and rewarded listeners that append each ad state to message. OnGUI draws
 * message full-screen and a grid of buttons that fetch, show or hide ads under the "default" tag.
 */
using System;
using UnityEngine;

public class Heyzaptest : MonoBehaviour
{
		public String heyZapId;

		private bool reward = false;

		String message = "null";
		/// <summary>
		/// Integer division happens before the float conversion, so a 1030-pixel-wide screen gives
		/// 257, not 257.5; these are the width and height of one button cell.
		/// </summary>
		float screenWidth = Screen.width / 4;
		float screenHeight = Screen.height / 10;				

		// Use this for initialization
		void Start ()
		{
				HeyzapAds.start (heyZapId, HeyzapAds.FLAG_NO_OPTIONS);
				HZVideoAd.AdDisplayListener listenerVideo = new HZVideoAd.AdDisplayListener ((adState, adTag) => {
						message += "\n in listener video " + adState;
				});				

				HZInterstitialAd.AdDisplayListener listenerInterstitial = new HZInterstitialAd.AdDisplayListener ((adState, adTag) => {
						message += "\n listener interstitial " + adState;
				});

				HZIncentivizedAd.AdDisplayListener listenerReward = new HZIncentivizedAd.AdDisplayListener ((adState, adTag) => {
						message += "\n in listener reward " + adState;
						if (adState.Equals ("show")) {

						}
						if (adState.Equals ("hide")) {

						}
						if (adState.Equals ("click")) {

						}
						if (adState.Equals ("failed")) {

						}
						if (adState.Equals ("available")) {

						}
						if (adState.Equals ("fetched_failed")) {

						}
						// Only the completed rewarded state adds a line of its own; the state
						// itself has already been appended above.
						if (adState.Equals ("incentivized_result_complete")) {
								Debug.Log ("Give me the reward!!!");
								message += "\n I have the reward";
						}
						if (adState.Equals ("incentivized_result_incomplete")) {

						}

				});


				HZInterstitialAd.setDisplayListener (listenerInterstitial);
				HZIncentivizedAd.setDisplayListener (listenerReward);
				HZVideoAd.setDisplayListener (listenerVideo);

		}

		void OnGUI ()
		{				
				GUI.Label (new Rect (0, 0, Screen.width, Screen.height), message);

				if (GUI.Button (new Rect (0, 0, screenWidth, screenHeight), "Show Interstitioal")) {
						HZInterstitialAd.show ("default");				
				}

				if (GUI.Button (new Rect (screenWidth, 0, screenWidth, screenHeight), "Hide Interstitioal")) {
						HZInterstitialAd.hide ();			
				}
							
				if (GUI.Button (new Rect (0, screenHeight, screenWidth, screenHeight), "Get Video")) {
						HZVideoAd.fetch ("default");				
				}
				
				// The && short-circuits, so the Play Video button is only drawn while a video is
				// available; otherwise that cell stays empty.
				if (HZVideoAd.isAvailable ("default") && GUI.Button (new Rect (screenWidth, screenHeight, screenWidth, screenHeight), "Play Video")) {
						HZVideoAd.show ("default");					
				}

				if (GUI.Button (new Rect (0, 2 * screenHeight, screenWidth, screenHeight), "Get Reward")) {
						HZIncentivizedAd.fetch ("default");					
				}

				if (HZIncentivizedAd.isAvailable ("default") && GUI.Button (new Rect (screenWidth, 2 * screenHeight, screenWidth, screenHeight), "Play Video")) {
						HZIncentivizedAd.show ("default");
				}

				// Column 3, row 9 is the bottom-right cell of the four-by-ten grid.
				if (GUI.Button (new Rect (3 * screenWidth, 9 * screenHeight, screenWidth, screenHeight), "Clear")) {
						message = string.Empty;
				}
		}
}
