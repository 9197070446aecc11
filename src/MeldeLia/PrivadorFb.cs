/*
 * Wraps the Facebook SDK for login, feed sharing, app invites and photo upload as one
 * scene-persistent object. Awake keeps the first instance, destroys later ones and starts FB.Init.
 * The coroutines FBShare and FBInvite log in first if needed, wait until login finishes, and then
 * issue their request. Login and photo results reach callers through the stored _onResult and
 * _onImageResult delegates. Each SDK callback writes a text summary to lastResponse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using Facebook.Unity;
using UnityEngine.Events;
namespace MeldeLia
{
	public class PrivadorFb : SingleTon<PrivadorFb>
	{
		private string lastResponse = string.Empty;

		private bool m_loggedin;
	
		private static string contentURL = string.Empty;
		private static string contentTitle = string.Empty;
		private static string contentDescription = string.Empty;
		private static string photoURL = string.Empty;
	
		private UnityAction<bool> _onResult = null;
		private UnityAction<bool> _onImageResult = null;
	
		private static PrivadorFb _instance = null;
		private bool shareCalled = false;

		
		void Awake ()
		{
			if (_instance == null) {
				_instance = this;
			}
			// A second copy's GameObject is destroyed, so only the first instance stays active.
			if (_instance != this) {
				Destroy (gameObject);
			}

			DontDestroyOnLoad (this);
			CallFBInit ();
		}
	
		public static PrivadorFb GetInstance ()
		{
			return _instance;
		}
	
		void CallFBInit ()
		{
			FB.Init (OnInitComplete, OnHideUnity, null);
		}

		public string AppId ()
		{
			return FB.AppId;
		}

		void OnInitComplete ()
		{
			Debug.Log ("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		}
	
		void OnHideUnity (bool isGameShown)
		{
			Debug.Log ("Is game showing? " + isGameShown);
		}


		/// <summary>
		/// Drops any pending caller callbacks, so a later SDK reply reports to no one.
		/// </summary>
		public void ResetCallback ()
		{
			_onResult = null;
			_onImageResult = null;
		}
	
		/// <summary>
		/// Stores the callback, replacing any earlier one, and asks for publish permission;
		/// LoginCallback later reports the result to it.
		/// </summary>
		public void CallFBLogin (UnityAction<bool> callbackFunction = null)
		{
			_onResult = callbackFunction;
			FB.LogInWithPublishPermissions (new List<string>(){"publish_actions"}, LoginCallback);
		}
	
		/// <summary>
		/// Polls once per frame until the login finishes, and posts the feed only if logged in.
		/// </summary>
		public IEnumerator FBShare (string m_FeedLink = null, string m_FeedLinkName = null, string m_FeedLinkDescription = null, string m_imageURL = null)
		{
			// loginDone is set by the login callback on success or failure, so the wait below also
			// ends when login fails or is cancelled.
			bool loginDone = FB.IsLoggedIn;
			if (!FB.IsLoggedIn)
				CallFBLogin (ok => loginDone = true);
			while (!loginDone && !FB.IsLoggedIn) {
				yield return null;
			}
			// Stops without posting when login failed or was cancelled.
			if (!FB.IsLoggedIn)
				yield break;
			CallFBFeed (m_FeedLink, m_FeedLinkName, m_FeedLinkDescription, m_imageURL);
		}
	
		public IEnumerator FBInvite ()
		{
			bool loginDone = FB.IsLoggedIn;
			if (!FB.IsLoggedIn)
				CallFBLogin (ok => loginDone = true);
			while (!loginDone && !FB.IsLoggedIn) {
				yield return null;
			}
			if (!FB.IsLoggedIn)
				yield break;
			// Uses the same login-then-wait pattern as FBShare, then sends an app request limited
			// to one recipient.
			FB.AppRequest (message: "https://play.google.com/store/apps/details?id=com.privador.brothersthegame", 
			               filters: null, 
			               excludeIds:null, 
			               maxRecipients: 1, 
			               title: "game", 
			               data: "check",
			               callback: InviteCallback);
		}

		/// <summary>
		/// An error counts first, then not being logged in counts as a cancel, otherwise success;
		/// the callback is cleared afterwards, so each login reports only once.
		/// </summary>
		void LoginCallback (IResult result)
		{
			if (result.Error != null) {
				lastResponse = "Error Response:\n" + result.Error;
				if (_onResult != null) {
					_onResult (false);
				}
			} else if (!FB.IsLoggedIn) {
				lastResponse = "Login cancelled by Player";
				if (_onResult != null) {
					_onResult (false);
				}
			} else {
				lastResponse = "Login was successful!";
				m_loggedin = true;
				if (_onResult != null) {
					_onResult (true);
				}
			}
			_onResult = null;
		
		}

		/// <summary>
		/// Encodes the texture as PNG and posts it as a multipart form to the user's photos;
		/// APICallback reports the outcome to the stored callback.
		/// </summary>
		public void PostImageData (Texture2D imageData, UnityAction<bool> callbackFunction = null)
		{
		
			_onImageResult = callbackFunction;
			byte[] bytesTexture = imageData.EncodeToPNG ();

			var wwwForm = new WWWForm ();
			wwwForm.AddBinaryData ("image", bytesTexture, "screenshot.png");
		
			wwwForm.AddField ("message", "I'm playing Pitch Runner: A Quiet Legend Game");
		
			FB.API ("me/photos", HttpMethod.POST, APICallback, wwwForm);
		
		
		}
	
		void APICallback (IResult result)
		{
			// A non-empty error means failure; otherwise a non-empty raw result means success, and
			// an empty reply is also reported as failure. The callback is kept until ResetCallback
			// or the next PostImageData.
			if (result.Error != null && !string.IsNullOrEmpty (result.Error)) {
				lastResponse = "Error Response:\n" + result.Error;
				if (_onImageResult != null)
					_onImageResult (false);
			} else if (result.RawResult != null && !string.IsNullOrEmpty (result.RawResult)) {
				lastResponse = "Success Response:\n" + result.RawResult;
				if (_onImageResult != null)
					_onImageResult (true);
			} else {
				if (_onImageResult != null)
					_onImageResult (false);
				lastResponse = "Empty Response\n";
			}
		}
	
		/// <summary>
		/// Only records the reply text; no caller is notified of the share result.
		/// </summary>
		void ShareCallback (IResult result)
		{
			if (result.Error != null && !string.IsNullOrEmpty (result.Error)) {
				lastResponse = "Error Response:\n" + result.Error;
			} else if (result.RawResult != null && !string.IsNullOrEmpty (result.RawResult)) {
				lastResponse = "Success Response:\n" + result.RawResult;
				var dict = JSON.Parse (result.RawResult);
			} else {
				lastResponse = "Empty Response\n";
			}
		
		
		}

		void InviteCallback (IResult result)
		{
			if (result.Error != null && !string.IsNullOrEmpty (result.Error)) {
				lastResponse = "Error Response:\n" + result.Error;
			} else if (result.RawResult != null && !string.IsNullOrEmpty (result.RawResult)) {
				lastResponse = "Success Response:\n" + result.RawResult;
				var dict = JSON.Parse (result.RawResult);
			} else {
				lastResponse = "Empty Response\n";
			}
		}
	
		public bool IsLoggedIn ()
		{
			return FB.IsLoggedIn;
		}
	
		void CallFBFeed (string m_FeedLink, string m_FeedLinkName, string m_FeedLinkDescription, string imageUrl)
		{
			// An empty or null image URL sends no picture.
			FB.FeedShare (
			toId: string.Empty,
			link: new System.Uri ("https://play.google.com/store/apps/details?id=com.privador.cricket"),
			linkName: m_FeedLink,
			linkCaption: m_FeedLinkName,
			linkDescription: m_FeedLinkDescription,
			picture: string.IsNullOrEmpty (imageUrl) ? null : new System.Uri (imageUrl),
			mediaSource: string.Empty, 
			callback: ShareCallback
			);
		}
	
	}
}
