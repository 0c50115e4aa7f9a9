/*
 * Debug screen of IMGUI buttons that call FbFunctions on the same GameObject and log each result.
 * Each button subscribes a handler to the matching FbEvents event right after starting its call,
 * and every handler unsubscribes itself when it runs. ErrorOnFacebookCall, subscribed in Start,
 * drops all pending handlers after a failure. Results are appended to FbFunctions.logMessage, and
 * pictures go onto the assigned MeshRenderers.
 */
using UnityEngine;
using System.Collections.Generic;

public class FbTestClass : MonoBehaviour {

    private FbFunctions FbFunctionsRef;

    public GameObject all;

    public MeshRenderer userPicture;
    /// <summary>
    /// FriendsLoaded indexes this by friend order, so it needs at least as many entries as friends
    /// requested (three here).
    /// </summary>
    public MeshRenderer[] friendsPictures;

    bool hideButtons;

    string stringToEdit = string.Empty;

    public string GetText() {
        return stringToEdit;
    }

    // Use this for initialization
    void Start () {
        FbFunctionsRef = gameObject.GetComponent<FbFunctions>(); 
        FbEvents.onErrorMessage += ErrorOnFacebookCall;
    }

    void OnDestroy () {
        FbEvents.onErrorMessage -= ErrorOnFacebookCall;
    }

    // Update is called once per frame
    void Update () {
	
    }
    void OnGUI() {
        int fontSizeNormal = Screen.width / 4;
        int x = Screen.height / 10;
        // all is set to the old hideButtons before the flag flips: the first press deactivates it
        // and hides the buttons, and the second restores both.
        if (GUI.Button(new Rect((2) * fontSizeNormal, 9 * x, fontSizeNormal, x), "Hide")) {
            all.SetActive(hideButtons);
            hideButtons = !hideButtons;
        }

        if (!hideButtons) {
            if (FB.IsLoggedIn)
            {
                if (GUI.Button(new Rect(0, 9 * x, fontSizeNormal, x), "Logout")) {
                    FB.Logout();
                }
            }
            if (GUI.Button(new Rect(0, 0 * x, fontSizeNormal, x), "Share")) {
                FbFunctionsRef.CallFBFeed();
                FbEvents.onShareSuccess += ShareSuccess;
            }
            if (GUI.Button(new Rect(1 * fontSizeNormal, 0 * x, fontSizeNormal, x), "LoadFriends")) {
                FbFunctionsRef.ReadFriendsInfo(3);
                FbEvents.onFriendsLoaded += FriendsLoaded;
            }
            if (GUI.Button(new Rect(2 * fontSizeNormal, 0 * x, fontSizeNormal, x), "Page Liked?")) {
                FbFunctionsRef.IsPageLiked("YOUR_PAGE_ID");
                FbEvents.onPageIsLiked += IsPageLiked;
            }
            if (GUI.Button(new Rect(2 * fontSizeNormal, 1 * x, fontSizeNormal, x), "Like now")) {
                FbFunctionsRef.OpenPageToLike("YOUR_PAGE_ID");
                // Reuses the like handler, because the recheck after returning from the page
                // raises onPageIsLiked.
                FbEvents.onPageIsLiked += IsPageLiked;
            }
            if (GUI.Button(new Rect(3 * fontSizeNormal, 0 * x, fontSizeNormal, x), "LoadInfo")) {
                FbFunctionsRef.GetUserInfo();
                FbEvents.onUserInfoLoaded += UserInfoLoaded;
            }
            if (GUI.Button(new Rect(3 * fontSizeNormal, 1 * x, fontSizeNormal, x), "Invite")) {
                FbFunctionsRef.Invite();
                FbEvents.onInviteComplete += InviteComplete;
            }

            
            // Input is capped at 5 characters, so scores go up to 99999.
            stringToEdit = GUI.TextField(new Rect(1 * fontSizeNormal + fontSizeNormal / 2, 8 * x - x / 2, fontSizeNormal, x / 2), stringToEdit, 5);
            if (GUI.Button(new Rect(1 * fontSizeNormal + fontSizeNormal / 2, 8 * x, fontSizeNormal, x), "SubmitScore")) {
                int score = 0;
                int.TryParse(stringToEdit, out score);
                Debug.Log(score);
                // Empty, non-numeric or zero input parses to 0 and is not sent.
                if (score != 0) {
                    FbFunctionsRef.SubmitScore(score);
                }
            }
        }
    }

    void ShareSuccess() {
        FbEvents.onShareSuccess -= ShareSuccess;
        FbFunctions.logMessage += "\n\n Share Success";
    }

    void IsPageLiked(bool isLiked) {
        FbEvents.onPageIsLiked -= IsPageLiked;
        FbFunctions.logMessage += "\n\n IS LIKED -> "+isLiked; 
    }

    void FriendsLoaded (List<FbUser> friends) {
        FbEvents.onFriendsLoaded -= FriendsLoaded;
        FbFunctions.logMessage += "\n\n FRIENDS "; 
        for (int x = 0; x < friends.Count; x ++) {
            FbFunctions.logMessage += "\n " + friends[x].name + " " + friends[x].score; 
            friendsPictures[x].material.mainTexture = friends[x].texture; 
        }
    }

    void UserInfoLoaded(FbUser user) {
        FbEvents.onUserInfoLoaded -= UserInfoLoaded;
        FbFunctions.logMessage += "\n\n User Info:\nUsername: " + user.name + " score " + user.score;
        userPicture.material.mainTexture = user.texture;
    }

    void InviteComplete (bool result) {
        FbEvents.onInviteComplete -= InviteComplete;
        FbFunctions.logMessage += "\n\n Invite Complete -> result:"+result; 
    }

    /// <summary>
    /// Detaches every result handler so none lingers after a failed call; this handler itself stays
    /// subscribed until the screen is destroyed.
    /// </summary>
    void ErrorOnFacebookCall(string message) {
        FbFunctions.logMessage += "\n\n Error on facebook call";
        FbFunctions.logMessage += "\n " + message;
        FbEvents.onShareSuccess -= ShareSuccess; 
        FbEvents.onPageIsLiked -= IsPageLiked;
        FbEvents.onFriendsLoaded -= FriendsLoaded;
        FbEvents.onUserInfoLoaded -= UserInfoLoaded;
        FbEvents.onInviteComplete -= InviteComplete;
    }

}
