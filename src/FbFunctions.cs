/*
 * Wraps Facebook SDK calls for sign-in, feed posts, page-like checks, profile and friend data with
 * pictures, score posting and app invites, and reports each outcome through FbEvents. Each action
 * first checks FB.IsLoggedIn. When signed out, it calls CallFBLogin and subscribes itself to
 * FbEvents.onLoginComplete, then removes itself again on entry, so it reruns once after login.
 * CallFBLogin starts FB.Init on first use, and init completion triggers the login. Failures go
 * through ErrorOccured, which drops pending retries and raises FbEvents.errorMessage, while
 * progress is appended to the static logMessage that OnGUI draws when showDebugText is set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FbFunctions : MonoBehaviour {

    /// <summary>
    /// Hands back a downloaded picture together with the user id it was requested for, so one
    /// handler can match pictures to several users.
    /// </summary>
    delegate void LoadPictureCallback(Texture texture, string id);


    /// <summary>
    /// When true, OnGUI draws the whole logMessage over the screen with a Clear button.
    /// </summary>
    public bool showDebugText;

    /// <summary>
    /// Friends parsed from the last friends request; rebuilt by ReadFriendsInfo and passed to
    /// FbEvents.friendsLoaded once every friend picture has come back.
    /// </summary>
    List<FbUser> userFriends;
    /// <summary>
    /// Sent as the limit parameter of the friends request.
    /// </summary>
    int maxFBFriends;

    bool liked;
    bool showLikeButton;

    /// <summary>
    /// Set when a page is opened for liking; the next resume in OnApplicationPause clears it and
    /// rechecks the like.
    /// </summary>
    bool minimized;
    /// <summary>
    /// True right after init, so the first FB.Login runs without the connectivity check that later
    /// login attempts require.
    /// </summary>
    bool firstLogin;

    public static string KeyHash = "a";
    FbUser userInfo = new FbUser();

    /// <summary>
    /// Permissions requested on every FB.Login call.
    /// </summary>
    string permisions = "email,public_profile,user_friends";
    /// <summary>
    /// Page id kept between calls so the like check can rerun after a login retry or after the
    /// player returns from the page.
    /// </summary>
    string pageToLike = string.Empty;

    /// <summary>
    /// Static so the test screen appends to the same log; it keeps growing until the Clear button
    /// empties it.
    /// </summary>
    public static string logMessage = "null";

    /// <summary>
    /// Set by OnApplicationPause when the app pauses after the app link is opened; OpenFacebookPage
    /// reads it after one second to decide whether the browser fallback is needed.
    /// </summary>
    bool leftApp;
    /// <summary>
    /// Kept in a field so SubmitScoreAPI, which takes no arguments, can rerun as a login-complete
    /// handler.
    /// </summary>
    int scoreToSubmit;

    /// <summary>
    /// Arms leftApp detection for the first pause after OpenFacebookPage starts.
    /// </summary>
    bool checkIfAppLeft;

    /// <summary>
    /// Checks only the device's reachability: NotReachable gives false, and any carrier or local
    /// network gives true, without testing that the service answers.
    /// </summary>
    private bool HasInternetConnection() {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return false;
        return true;
    }
    #region 1) FACEBOOK INIT + LOGIN
    private void CallFBInit() {

        logMessage += "\nFB.Init started";
        FB.Init(OnInitComplete, OnHideUnity);
    }

    bool fbIsInit;
    /// <summary>
    /// Chains straight into login, so a CallFBLogin made before init ends up logging in once init
    /// completes.
    /// </summary>
    void OnInitComplete() {
        fbIsInit = true;
        firstLogin = true;
        logMessage += "\nFB.Init completed: Is user logged in? " + FB.IsLoggedIn;

        CallFBLogin();
    }

    void OnHideUnity(bool isGameShown) {
        Debug.Log("Is game showing? " + isGameShown);
    }

    /* LOGIN */
    private void CallFBLogin() {
        // FB.Login must wait for init; this branch returns, and OnInitComplete calls CallFBLogin
        // again.
        if (!fbIsInit) {
            logMessage += "\nCall fb Init";
            CallFBInit();
            // do Init Call first
        } else
            if (!FB.IsLoggedIn) {
            logMessage += "\ninit: " + fbIsInit + " login: " + FB.IsLoggedIn; 
            // The first attempt after init skips the internet check; later attempts fail at once
            // through ErrorOccured when offline.
            if (firstLogin) {
                logMessage += "\nCall fb login";
                
                FB.Login(permisions, LoginCallback);
                firstLogin = false;
            } else if (HasInternetConnection()) {
                FB.Login(permisions, LoginCallback);
            } else {
                logMessage += "\nNo Internet Connection";
                ErrorOccured("No internet connection");
            }
            
        } else {
            logMessage += "\nAlready logged in";
            // Already signed in, so the login event fires at once and any waiting retry handlers
            // run.
            FbEvents.loginComplete();
        }
    }

    

    /// <summary>
    /// Handles three outcomes: an SDK error; success, where FB.IsLoggedIn is now true; or no error
    /// but still signed out, which is also reported as an error.
    /// </summary>
    void LoginCallback(FBResult result) {
        if (result.Error != null)
        {

            logMessage += "\nLogin Error->:\n" + result.Error;
            ErrorOccured("Login error");

        } else if (FB.IsLoggedIn) {
            logMessage += "\nLogin was successful!->\n" + result.Text;
            FbEvents.loginComplete();

        } else {
            logMessage += "\nLogin Error-> smth went wrong:\n" + result.Error;
            ErrorOccured("Login callback error");
        }
    }
    #endregion

    #region 4) WHEN ERROR OCCURES

    /// <summary>
    /// Removes the retry handlers for feed, like check, user info, friends, score submit, scores and
    /// invite, so a later successful login does not replay them, then raises errorMessage for
    /// listeners such as the test screen.
    /// </summary>
    void ErrorOccured(string message) {
        logMessage += "\nLogin Error-> Remove events\n";
        FbEvents.onLoginComplete -= CallFBFeed;
        FbEvents.onLoginComplete -= CallLikePageAPI;
        FbEvents.onLoginComplete -= GetUserInfo;
        FbEvents.onLoginComplete -= GetFriendsInfo;
        FbEvents.onLoginComplete -= SubmitScoreAPI;
        FbEvents.onLoginComplete -= LoadFBScores;
        FbEvents.onLoginComplete -= Invite;

        FbEvents.errorMessage(message);
    }
    #endregion

    #region SHARE
    GeneralScript generalScript;
    /* SHARE THINGS */
    public void CallFBFeed() {
        generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
        FbEvents.onLoginComplete -= CallFBFeed;
        if (FB.IsLoggedIn) {
              logMessage += "\nCall Bb Feed";
               if(!ButtonsManager.shareScore){

               FB.Feed(
                 link: "https://play.google.com/store/apps/details?id=com.torlevik.truckattack",
                 linkName: "Truck Attack",
                 linkCaption: "Download Truck Attack on Google Play for Free",
                 linkDescription: "Play and download the NEW off-road racing game with endless paths out of here as you master drive the Truck Attack",
                 picture: "http://www.studio.example/mobile-games/truck-attack/icons/track-attack-200x200.png",
                 mediaSource: string.Empty,
                 actionName: string.Empty,
                 actionLink: string.Empty,
                 reference: string.Empty,
                 properties: null,
                 callback: CallbackFBFeed);
            } else {
                FB.Feed(
                    link: "https://play.google.com/store/apps/details?id=com.torlevik.truckattack",
                    linkName: "Truck Attack",
                    linkCaption: "I just played Truck Attack, an endless off-road truck racing game. You should try it too!",
                    linkDescription: " ",
                    picture: "http://www.studio.example/mobile-games/truck-attack/icons/track-attack-200x200.png",
                    mediaSource: string.Empty,
                    actionName: string.Empty,
                    actionLink: string.Empty,
                    reference: string.Empty,
                    properties: null,
                    callback: CallbackFBFeed);
                ButtonsManager.shareScore = false;

            }
        } else {
            logMessage += "\nFb Feed-> not logged in";
            CallFBLogin();
            FbEvents.onLoginComplete += CallFBFeed;
        }
    }

    /// <summary>
    /// A null or empty Error counts as success; feed errors are only logged and never go through
    /// ErrorOccured, so no errorMessage event is raised.
    /// </summary>
    void CallbackFBFeed(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error))
        {
            logMessage += "\nFb Feed Error:\n" + result.Error;
        } else {
            logMessage += "\nFb Feed Success Response:\n";

            FbEvents.shareSuccess();
        }
    }

    #endregion

    #region 1) IS PAGE LIKED

    /// <summary>
    /// Clears leftApp so a value left from an earlier page open does not carry into later checks;
    /// the answer arrives through FbEvents.pageIsLiked.
    /// </summary>
    public void IsPageLiked(string pageId) {
        leftApp = false;
        pageToLike = pageId;
        CallLikePageAPI();
    }

    void CallLikePageAPI() {
        FbEvents.onLoginComplete -= CallLikePageAPI;
        if (FB.IsLoggedIn) {
            // Asks for the player's likes filtered to this one page, so the data list holds an
            // entry only when that page is liked.
            string q = "me/likes?fields=name&target_id=" + pageToLike;

            FB.API(q, HttpMethod.GET, CallbackLikePage);

        } else {
            logMessage += "\nLike Page-> not logged in";
            CallFBLogin();
            FbEvents.onLoginComplete += CallLikePageAPI;
        }
    }

    void CallbackLikePage(FBResult result) {
        
        if (!string.IsNullOrEmpty(result.Error))
        {
            logMessage += "\nError Like Page Response:\n" + result.Error;
            ErrorOccured("Error Like Page Response");
        } else {

            logMessage += "\nSuccess Response:\n";
            // Decided by a text search: any response containing "name" counts as liked, while an
            // empty list such as {"data":[]} has no such key and counts as not liked.
            if(result.Text.Contains("name")) {
                liked = true;
                logMessage += "\nU like this page\n";
            } else {
                liked = false;
                logMessage += "\nU don't like this page\n";

            }
            FbEvents.pageIsLiked(liked);
        }
    }

    #endregion

    #region 1b) LIKE PAGE
    public void OpenPageToLike(string pageId) {
        pageToLike = pageId;
        StartCoroutine(OpenFacebookPage(pageToLike));
    }

    /// <summary>
    /// Tries the native app link first. If the app has not paused within one second (leftApp still
    /// false), no app took the link, so the web page opens instead.
    /// </summary>
    IEnumerator OpenFacebookPage(string pageId) {
        logMessage += "\nStart coroutine " + leftApp; 
        minimized = true;
        checkIfAppLeft = true;
        Application.OpenURL("fb://profile/" + pageId);
       
        yield return new WaitForSeconds(1f);

        logMessage += "\nAfter 1 sec" + leftApp; 
        if (leftApp) {
            leftApp = false;
        } else {
            Application.OpenURL("https://www.facebook.com/" + pageId);

        }
    }

    /// <summary>
    /// Unity calls this with true on going to background and false on return. The first call after
    /// OpenFacebookPage marks that the app was left, and a resume with minimized set rechecks the
    /// like without clearing leftApp. Example: open page → pause(true) sets leftApp → pause(false)
    /// rechecks the like → the coroutine, paused with the app, sees leftApp and skips the browser.
    /// </summary>
    void OnApplicationPause(bool pause) {
        if (checkIfAppLeft) {
            leftApp = true;
            checkIfAppLeft = false;
        }
        if (!pause && minimized) {
            minimized = false;
            CallLikePageAPI();
        }
    }
    #endregion



    #region 2) GET USER INFO 

    /// <summary>
    /// Starts a chain: name and id here, then the picture via MyPictureCallback, then scores via
    /// LoadFBScores, which finally raises userInfoLoaded.
    /// </summary>
    public void GetUserInfo() {
        FbEvents.onLoginComplete -= GetUserInfo;
        if (FB.IsLoggedIn) {
            logMessage += "\n Get User Info";
            string q = "me?fields=name";

            FB.API(q, HttpMethod.GET, CallbackUserInfo);

        } else {
            logMessage += "\nGet User Info-> not logged in";

            CallFBLogin();
            FbEvents.onLoginComplete += GetUserInfo;
        }
    }

    void CallbackUserInfo(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error))
        {
            logMessage += "Error User Info Response:\n" + result.Error;
            ErrorOccured("Error User Info Response:\n" + result.Error);
        } else {
            logMessage += "Success User Info Response:\n";

            Dictionary<string, object> msg = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;

            userInfo.name = msg["name"].ToString();
            userInfo.id = msg["id"].ToString();

            // The URL is built for "me", but the real id is passed so the callback knows whose
            // picture arrived.
            LoadPicture(msg["id"].ToString(), Util.GetPictureURL("me", 128, 128), MyPictureCallback);
        }
    }

    
    /// <summary>
    /// A null texture re-requests the same picture; a loaded one is stored and moves on to the
    /// scores step.
    /// </summary>
    void MyPictureCallback(Texture texture, string id) {
        Util.Log("MyPictureCallback");
        logMessage += "\nMy Picture Callback ";
        if (texture == null) {
            logMessage += "\nTexture was null";

           LoadPicture(id, Util.GetPictureURL("me", 128, 128), MyPictureCallback);

        } else {

            userInfo.texture = texture as Texture2D;

        
            LoadFBScores();
        }
    }

    /// <summary>
    /// Works in two steps: an FB.API call returns JSON holding the image address, which
    /// Util.DeserializePictureURLString extracts, then LoadPictureEnumerator downloads it. On an
    /// API error it logs and a friend's callback gets a null texture, so the friend still counts.
    /// </summary>
    void  LoadPicture(string id, string url, LoadPictureCallback callback) {
        FB.API(url, HttpMethod.GET, result => {
            if (result.Error != null)
            {
                Util.LogError(result.Error);
                if (callback == FriendPictureCallback) callback(null, id);
                return;
            }
            var imageUrl = Util.DeserializePictureURLString(result.Text);
            StartCoroutine(LoadPictureEnumerator(id, imageUrl, callback));
        });
    }

    /// <summary>
    /// Yielding the WWW resumes the coroutine after the download ends, then passes the texture and
    /// id to the callback.
    /// </summary>
    IEnumerator LoadPictureEnumerator(string id, string url, LoadPictureCallback callback) {
        WWW www = new WWW (url);
        yield return www;
        callback(www.texture, id);
    }

    #endregion

    #region 3) GET FRIENDS INFO 
    /// <summary>
    /// Resets the list and the picture counter before each load, so counts from an earlier load do
    /// not carry over.
    /// </summary>
    public void ReadFriendsInfo(int maxFriends) {
        userFriends = new List<FbUser>();
        currentFriend = 0;
        maxFBFriends = maxFriends;
        GetFriendsInfo();
    }

    void GetFriendsInfo() {
        FbEvents.onLoginComplete -= GetFriendsInfo;
        if (FB.IsLoggedIn) {
            logMessage += "\nGet Friends Info";

            // Fetches name, id and score for up to maxFBFriends friends in one call; each score
            // comes back as a nested object.
            string q = "me/friends?fields=name,id,score&limit="+maxFBFriends;
            
            FB.API(q, HttpMethod.GET, CallbackFriendsInfo);
        } else {
            logMessage += "\nGet Friends Info-> not logged in";
            
            CallFBLogin();
            FbEvents.onLoginComplete += GetFriendsInfo;
        }
    }

    void CallbackFriendsInfo(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error))
        {
            logMessage += "Error Callback Friends Info Response:\n" + result.Error;
            ErrorOccured("Error Callback Friends Info Response:\n" + result.Error);
        } else {
            logMessage += "Success Callback Friends Info Response:\n"+result.Text;


            Dictionary<string, object> msg = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;

            object friendsList = new object();

            List<object> allFriends = new List<object>();

            // A top-level "friends" key is treated as an unexpected shape and nothing is parsed;
            // the expected list sits under "data".
            if(msg.TryGetValue("friends", out friendsList)) {

                logMessage += "\n\n\n !!!!!IF U SEE THIS IS BAD!!!!!!! \n\n\n";

            }else {

                // Each friend is expected as {id, name, score:{data:[{score:N}]}}, and only the
                // first score entry is read. For example, score.data[0].score = 1200 gives
                // tempUser.score 1200, while a non-numeric or missing score leaves 0.
                allFriends = (List<object>)msg["data"];
                logMessage += "\n nr friends "+allFriends.Count;
                if(allFriends.Count > 0) {
                    for(int x = 0; x < allFriends.Count; x ++) {
                        FbUser tempUser = new FbUser();
                        Dictionary<string, object> friendStat = (Dictionary<string, object>)allFriends[x];
                        Dictionary<string, object> friendScore = friendStat.ContainsKey("score") ? (Dictionary<string, object>)friendStat["score"] : new Dictionary<string, object>();
                        List<object> finalScores = friendScore.ContainsKey("data") ? (List<object>)friendScore["data"] : new List<object>();
                        Dictionary<string, object> scores = finalScores.Count > 0 ? (Dictionary<string, object>)finalScores[0] : new Dictionary<string, object> { { "score", 0 } };

                        // Picture loads start here but finish later, after tempUser is added
                        // below, so FriendPictureCallback can find the friend by id.
                        LoadPicture(friendStat["id"] as string, Util.GetPictureURL(friendStat["id"] as string, 128, 128), FriendPictureCallback);


                        logMessage += "\n" + friendStat["id"] + friendStat["name"] + " Score: " + scores["score"];

                        tempUser.id = friendStat["id"].ToString();
                        tempUser.name = friendStat["name"].ToString();
                        int.TryParse(scores["score"].ToString(), out tempUser.score);
                        userFriends.Add(tempUser);
                    }
                }
            }
        }
    }

    void DisplayDictionaryKey(Dictionary<string, object> dict) {
        foreach (string key in dict.Keys) {
            logMessage += "\nkey "+key; 
        }
    }

    /// <summary>
    /// Counts friend pictures returned so far; reset in ReadFriendsInfo.
    /// </summary>
    int currentFriend;
    /// <summary>
    /// Assigns the picture to every friend with that id, then counts it. When the count reaches
    /// userFriends.Count (for example, the third picture for three friends), the whole list goes to
    /// friendsLoaded. With zero friends no picture returns, so the event never fires.
    /// </summary>
    void FriendPictureCallback(Texture texture, string id) {
        Util.Log("MyPictureCallback id->" + id);
        logMessage += "\nFriend picture callback id->" + id;
        for (int x = 0; x < userFriends.Count; x++) {
            if (id == userFriends[x].id ) {
                userFriends[x].texture = texture as Texture2D;
            }
        }

        currentFriend++;
        logMessage += "\ncurrent friend" + currentFriend+"total "+userFriends.Count; 
        if (currentFriend == userFriends.Count) {
            FbEvents.friendsLoaded(userFriends);
        }
    }
    #endregion 

    #region 4) SUBMIT SCORE

    public void SubmitScore(int score) {
        logMessage += "\nStart Submit Score";
        scoreToSubmit = score;
        SubmitScoreAPI(); 
    }
    void SubmitScoreAPI()

    {
        FbEvents.onLoginComplete -= SubmitScoreAPI;
        if (FB.IsLoggedIn) {
            // Posted as the form field score=N to /me/scores. The reply is only logged, and the
            // "submited" line below is written before that reply arrives.
            var scoreData = new Dictionary<string, string>();
            scoreData["score"] = scoreToSubmit.ToString();
            FB.API("/me/scores",

            HttpMethod.POST, r => {
                Util.Log("Result: " + r.Text);
                logMessage += "\n Post Score Result " + r.Text;
            }
    , scoreData);
            logMessage += "\n Score submited: " + scoreData["score"];
            
        } else {
            
            logMessage += "\nSubmit Score API-> not logged in";
            CallFBLogin();
            FbEvents.onLoginComplete += SubmitScoreAPI;
        }
    }
    #endregion

    #region 5) LOADING FACEBOOK SCORES

    public void LoadFBScores()

    {
        FbEvents.onLoginComplete -= LoadFBScores;
        if (FB.IsLoggedIn) {
            logMessage += "\nLoad Facebook Scores";
            string fqlQuery = "/" + FB.AppId + "/scores?fields=score,user.limit(20)";
            
            FB.API(fqlQuery,  HttpMethod.GET, CallbackScore);
        } else {
            logMessage += "\nLoad Facebook Scores -> not logged in";

            CallFBLogin();
            FbEvents.onLoginComplete += LoadFBScores;
        }
    }
    /// <summary>
    /// Walks every score entry and picks the one whose user id equals FB.UserId, copies its score
    /// into userInfo, and fires userInfoLoaded with the name and picture gathered earlier. If the
    /// player has no entry, the event never fires.
    /// </summary>
    void CallbackScore(FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            logMessage += "\nError Callback Score Response:\n" + result.Error;

            ErrorOccured("\nError Callback Score Response:\n" + result.Error);
        } else {

            logMessage += "\nSuccess Callback Score Response:\n";

            List<object> scoresList = Util.DeserializeScores(result.Text);

            foreach (object score in scoresList)
            {
                var entry = (Dictionary<string, object>)score;
                var user = (Dictionary<string, object>)entry["user"];

                string userId = (string)user["id"];
                if (String.Equals(userId, FB.UserId)) {
                    logMessage += "\n points: " + entry["score"];
                    int.TryParse( entry["score"].ToString(), out userInfo.score);
                    FbEvents.userInfoLoaded(userInfo);
                    
                }
            }
        }
    }
    #endregion

    #region 6) INVITE FRIENDS TO APP

    public void Invite() {
        FbEvents.onLoginComplete -= Invite;
        if (FB.IsLoggedIn) {
            logMessage += "\nInvite";
            FacebookDelegate callback = CallbackInvite;

            FB.AppRequest(
                message: "This is a cool game",
                title: "Play with me",
                callback: callback);
        } else {
            logMessage += "\nInvite friends -> not logged in";
            CallFBLogin();
            FbEvents.onLoginComplete += Invite;

        }
    }

    /// <summary>
    /// A "cancelled" key means the dialog was dismissed and a "request" key means it was sent; any
    /// other reply, an empty or non-JSON one, or a null result, reports false.
    /// </summary>
    void CallbackInvite(FBResult result)
    {
        bool isSent = false;
        logMessage += "\nInvite callback";
        if (result != null)
        {
 

            Dictionary<string, object> responseObject =
                Facebook.MiniJSON.Json.Deserialize(result.Text) 
                    as Dictionary<string, object> ?? new Dictionary<string, object>();

            // Only whether each key exists matters; the value written here is never read.
            object value = 0;
            
            if (responseObject.TryGetValue ("cancelled", out value)) {
                logMessage += "\nRequest cancelled";            
            }
            else if (responseObject.TryGetValue ("request", out value)) {
                logMessage += "\nRequest sent";  
                isSent = true;
            }
        }

        FbEvents.inviteComplete(isSent);
    }
    #endregion

    /// <summary>
    /// Lays buttons out in quarter-width columns and tenth-height rows. On a 1080×1920 screen,
    /// fontSizeNormal is 270 and x is 192, so Clear is 270×192 at (810, 1728).
    /// </summary>
    void OnGUI() {
        int fontSizeNormal = Screen.width / 4;
        int x = Screen.height / 10;
        if (showDebugText) {
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), logMessage);
            if (GUI.Button(new Rect((3) * fontSizeNormal, 9 * x, fontSizeNormal, x), "Clear" )) {
                logMessage = string.Empty;
            }


        }

    }
}
