/*
 * Static event hub: each lower-case static method raises the matching static event with its
 * arguments, and it skips the call when no handler is attached, so raising with no subscribers
 * does nothing. Because the events are static, handlers stay attached across scenes until removed
 * with -=, and a destroyed MonoBehaviour left subscribed is still called.
 */
using UnityEngine;
using System.Collections.Generic;

public class FbEvents : MonoBehaviour {
	
	// CALLBACKS
	public delegate void LoginComplete();
	public static event LoginComplete onLoginComplete;
	
	public delegate void ShareSuccess();
	public static event ShareSuccess onShareSuccess;
	
	public delegate void PageIsLiked(bool isLiked);
	public static event PageIsLiked onPageIsLiked;
	
	public delegate void FriendsLoaded(List<FbUser> friends);
	public static event FriendsLoaded onFriendsLoaded;
	
	public delegate void UserInfoLoaded(FbUser user);
	public static event UserInfoLoaded onUserInfoLoaded;
	
	public delegate void InviteComplete(bool success);
	public static event InviteComplete onInviteComplete;
	
	public delegate void ErrorMessage(string message);
	public static event ErrorMessage onErrorMessage;
	
	
	public static void loginComplete(){
		if(onLoginComplete != null) onLoginComplete();
	}
	public static void shareSuccess(){
		if(onShareSuccess != null) onShareSuccess();
	}
	public static void pageIsLiked(bool isLiked){
		if(onPageIsLiked != null) onPageIsLiked(isLiked);
	}
	public static void friendsLoaded(List<FbUser> friends){
		if(onFriendsLoaded != null) onFriendsLoaded(friends);
	}
	public static void userInfoLoaded(FbUser user){
		if(onUserInfoLoaded != null) onUserInfoLoaded(user);
	}
	public static void inviteComplete(bool success){
		if(onInviteComplete != null) onInviteComplete(success);
	}
	public static void errorMessage(string message){
		if(onErrorMessage != null) onErrorMessage(message);
	}
}
