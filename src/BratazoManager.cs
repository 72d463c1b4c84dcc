/*
 * Connects the game to the Bratazo engine and turns its "share" requests into Facebook feed posts.
 * Awake makes one instance the registered delegate and share handler. shareFun copies the request
 * into the static myPost, then either posts at once or runs initialization and login first; Login
 * and LoginFacebookForBratazo chain through callbacks to reach PostOnFB. PostOnFB reports a click
 * through BratazoHelper right away, and reports a share only when the feed callback carries no
 * error. BratazoReady sends the app-activation event.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Facebook.Unity;
using SeldeVik;
using SeldeVik.MiniJSON;

public class BratazoManager : MonoBehaviour, SeldeVik.SeldeVikDelegate {

	public static BratazoManager _instance;
	public static bool isFBInitCalled = false;
	public static FBFeed myPost = new FBFeed();

	//BrataZo: FB Share Functions
	void Awake() {
		// The first instance to wake registers itself with the engine; a later copy on another
		// GameObject destroys that object, so registration happens only once.
		if(_instance == null){
			_instance = this;
			BratazoEngine.instance.registerFunction("share", shareFun);
			BratazoEngine.instance.setDelegate(this);
			BratazoEngine.instance.setAllowedPriority(0);
		}
		else if(_instance != this)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Every listed key must be present under "shareMsg" and hold a string or null, because the
	/// dictionary indexer and the casts throw otherwise. The values go into the shared static
	/// myPost, which PostOnFB reads later, possibly after the asynchronous init and login
	/// callbacks.
	/// </summary>
	public Action<Dictionary<string, object> > shareFun = (parameters) => {
		Dictionary<string, object> shareMsg = (Dictionary<string, object>)parameters["shareMsg"];
		myPost.link = (string)shareMsg["link"];
		myPost.linkName = (string) shareMsg["linkName"];
		myPost.linkCaption = (string) shareMsg["linkCaption"];
		myPost.linkDescription = (string) shareMsg["linkDescription"];
		myPost.picture = (string) shareMsg["picture"];
		myPost.actionName = (string) shareMsg["actionName"];
		myPost.actionLink = (string) shareMsg["actionLink"];
		myPost.reference = (string) shareMsg["reference"];
		if (!FB.IsInitialized) {
			FB.Init(Login);
		} else {
			if(FB.IsLoggedIn)
			{
				PostOnFB();
			}
			else
			{
				List<string> perms = new List<string>(){"public_profile", "email", "user_friends"};
				FB.LogInWithReadPermissions(perms, LoginFacebookForBratazo);
			}
		}
	};

	public void BratazoReady() {
		string firstRun = "Yes";
		// firstRun is "No" once the saved tutorialcomplete value converts to true, and "Yes"
		// otherwise.
		if(System.Convert.ToBoolean(GameManager._playerProfile.GetSetPlayerData.tutorialcomplete)){
			firstRun = "No";
		}
		Debug.Log(firstRun);
		Dictionary<string,object> evt = new Dictionary<string,object> ();
		evt.Add ("kind", "appActivated");
		evt.Add ("trigger", "Started");
		evt.Add ("firstRun", firstRun);
		BratazoHelper.SendBratazoEvent (evt);
	}

	public void SendEvent(string type) {
	}

	public Dictionary<string, object> GetUserSettings() {
		Dictionary<string, object> uS = new Dictionary<string, object>();
		return uS;
	}

	public void EventReceived(BratazoEvent ke) {

	}

	public bool MessageReceived(BratazoEvent ke) {
		return false;
	}

	// React to user interface events
	public void BratazoPopupOpened() {
	}

	public void BratazoPopupClosed() {
	}
	// End reaction to user interface events

	public class FBFeed
	{
		public string link;
		public string linkName;
		public string linkCaption;
		public string linkDescription;
		public string picture;
		public string actionName;
		public string actionLink;
		public string reference;
	}

	public static void PostOnFB()
	{
		// myPost.link must hold an absolute URI string, since the Uri constructor requires one; a
		// null picture is passed on as null.
		FB.FeedShare(
			string.Empty,
			link: new System.Uri(myPost.link),
			linkName: myPost.linkName,
			linkCaption: myPost.linkCaption,
			linkDescription: myPost.linkDescription,
			picture: myPost.picture == null ? null : new System.Uri(myPost.picture),
			mediaSource: string.Empty,
			callback: (result) => 
			{
				Debug.LogError("Facebook Post Result String = " +  result.ToString());
				if(result.Error == null)
				{
					BratazoHelper.Shared(result, myPost);
				}
			}
		);

		// Sent as soon as FeedShare is called, whatever the callback's result turns out to be.
		BratazoHelper.ShareClicked (myPost);
	}

	public static void Login()
	{
		List<string> perms = new List<string>(){"public_profile", "email", "user_friends"};
		FB.LogInWithReadPermissions(perms, LoginFacebookForBratazo);
	}

	public static void LoginFacebookForBratazo(ILoginResult result)
	{
		// Posts only when the login succeeded; a failed or cancelled login ends the share without
		// a post.
		if(FB.IsLoggedIn)
		{
			PostOnFB();
		}
	}
}
