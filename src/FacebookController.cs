/*
 * Wraps the Facebook SDK for login, sharing, score posts, screenshot posts, page likes and a score
 * leaderboard. Each user action stores its result callback in PendingCallback. When logged out, it
 * also stores itself in ActionToFinish and starts LogIn, and a successful LoginCallback replays
 * it. After login the stored score is fetched and the local score is submitted if higher. The
 * leaderboard is then downloaded into a list sorted by score plus a separate local-player entry.
 * Screenshot posting takes two steps: a capture, then FinishScreenPost or CancelScreenPost.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Facebook;
using Facebook.MiniJSON;

public class FacebookController : SingletonBehaviour<FacebookController>
{
	public bool showDebug;

	private bool isInit;
	/// <summary>
	/// One slot: a new request overwrites any callback still waiting. It is answered and cleared by
	/// FacebookDefaultHandler or by a failed login.
	/// </summary>
	private Action<bool> PendingCallback;
	/// <summary>
	/// The request to replay after a successful login. It is passed PendingCallback, so it stores
	/// the same callback again and takes its logged-in path.
	/// </summary>
	private Action<Action<bool>> ActionToFinish;

	public bool leaderBoardsDownloaded;
	/// <summary>
	/// True while a score sync from ForceUpdateScoreWithLeaderboards is running; whichever callback
	/// ends the sync clears it and loads the leaderboards.
	/// </summary>
	private bool shouldLoadLeaderBoardsUponScoreSubmission;
	private bool isLoggingIn;

	/// <summary>
	/// Empty default delegates let these events be invoked without a null check.
	/// </summary>
	public static Action<bool> OnLogIn = delegate(bool obj)
	{
	};
	public static Action OnLeaderBoardsDownloaded = delegate
	{
	};
	public FacebookPlayer localPlayerStats;
	public List<FacebookPlayer> leaderboardsList = new List<FacebookPlayer>();
	private bool downloadingLeaderboards;
	private bool takingScreenshot;
	private Texture2D screenshotTexture;
	public CaptureScreenLayout captureScreenLayout;
	private static readonly string FBAppId="YOUR_FACEBOOK_APP_ID";

	private void Awake()
	{
		FB.Init(OnInitComplete, OnUnityHide);
	}
	
	private void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);

		isInit = true;
	}

	public void DownloadPlayerPicture(string id, FacebookDelegate callback)
	{
		FB.API(string.Format("/{0}/picture", id), HttpMethod.GET, callback);
	}

	void LoginCallback(FBResult result)
	{
		isLoggingIn = false;

		// There are three outcomes: an error, a cancel (no error but still logged out), or
		// success; only success replays the waiting request.
		if (!string.IsNullOrEmpty(result.Error))
		{
			if(PendingCallback != null)
			{
				PendingCallback(false);
				PendingCallback = null;
			}

			Debug.Log("Facebook Error Response:" + result.Error);
			OnLogIn(false);
		}

		else if(!FB.IsLoggedIn) 
		{
			if (PendingCallback != null)
			{
				PendingCallback(false);
				PendingCallback = null;
			}

			Debug.Log("Facebook: Login cancelled by Player");
			OnLogIn(false);
		}

		else
		{
			if (ActionToFinish != null)
			{
				ActionToFinish(PendingCallback);
				ActionToFinish = null;
			}

			Debug.Log ("Facebook: Login was successful!");
			OnLogIn(true);

			// Each successful login also syncs the stored score and refreshes the leaderboards.
			ForceUpdateScoreWithLeaderboards();
		}
		// A failed or cancelled login drops the action it was started for.
		ActionToFinish = null;
	}

	public void ForceUpdateScoreWithLeaderboards()
	{
		shouldLoadLeaderBoardsUponScoreSubmission = true;
		FB.API("/me/scores",HttpMethod.GET, ReciveScoreCallback);
	}


	/// <summary>
	/// Example: a stored 1200 with a local 1500 submits 1500, and SubmitScoreCallback then loads
	/// the leaderboards; a stored 2000 loads them at once. A first entry without a score key ends
	/// the sync without loading and leaves the flag set.
	/// </summary>
	private void ReciveScoreCallback(FBResult result)
	{
		// An error answer has no scores to sync.
		if (!String.IsNullOrEmpty(result.Error))
		{
			shouldLoadLeaderBoardsUponScoreSubmission = false;
			return;
		}

		// Missing data in a successful response makes these casts throw.
		var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
		var entries = (List<object>)dict["data"];

		if (entries.Count > 0)
		{
			var entry = (Dictionary<string, object>)entries[0];
			
			if(entry.ContainsKey("score"))
			{
				// MiniJSON returns integers boxed as long, so the value is unboxed to long before
				// narrowing to int.
				var score = (int) (long) entry["score"];

				if (score < Score.score)
				{
					SubmitScore(Score.score);
				}
				
				else
				{
					shouldLoadLeaderBoardsUponScoreSubmission = false;
					GetLeaderBoards();
				}
				
			}
		}

		else
		{
			shouldLoadLeaderBoardsUponScoreSubmission = false;
			GetLeaderBoards();
		}
	}

	public void LogIn()
	{
		if (!isLoggingIn)
		{
			isLoggingIn = true;
			Debug.Log ("FB: login start");
			// Asks for email, friends list and publishing permissions in one login.
			FB.Login("email,user_friends,publish_actions", LoginCallback);
		}
	}
	
	void OnUnityHide( bool isGameShow)
	{
	}

	public void ShareApplication(Action<bool> OnShareResult)
	{
		PendingCallback = OnShareResult;

		if (!FB.IsLoggedIn)
		{
			ActionToFinish = ShareApplication;

			if (showDebug)
				Debug.Log ("FB: auto login from share start");

			LogIn();
		}

		else
		{
			if (showDebug)
				Debug.Log ("Facebook: sharing application");

			FB.Feed(toId: "",
			        link: "https://fanpage.example/drift-game",
			        linkName: "Hey, I`ve just finished playing Drift Zone. This game is awesome!!!",
			        linkCaption: "C'mon! Drift with me!",
			        linkDescription: "Drift Zone Game",
			        picture: "http://assets.example/fb_share_baner.png",
			        callback: FacebookDefaultHandler
				);
		}
	}

	public void GetLeaderBoards()
	{
		// Calls are ignored while a download is running; the callback clears the flag even on
		// error.
		if(downloadingLeaderboards == false)
		{
			downloadingLeaderboards = true;

			if (showDebug)
				Debug.Log ("FB: Downloading leaderboards");

			FB.API(string.Format("/{0}/scores?fields=score",FBAppId),HttpMethod.GET, LeaderBoardsCallback);
		}
	}

	private void LeaderBoardsCallback(FBResult result)
	{
	
		// These are set before the error check, so a failed download leaves an empty list, counts
		// as downloaded, and does not raise OnLeaderBoardsDownloaded.
		leaderBoardsDownloaded = true;
		downloadingLeaderboards = false;
		leaderboardsList.Clear();
		
		if (!String.IsNullOrEmpty(result.Error))
		{
			return;
		}

		var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
		var entries = (List<object>)dict["data"];

		for(int i = 0; i < entries.Count; i++)
		{
			var entry = (Dictionary<string, object>)entries[i];
			
			var score = (int) (long) entry["score"];
			var user = (Dictionary<string, object>)entry["user"];
			var id = (string) user["id"];

			FacebookPlayer player = new FacebookPlayer();

			// The local player is kept apart from the list; if absent, localPlayerStats keeps its
			// previous value.
			player.isLocalPlayer = (FB.UserId.Equals(id));
			player.score = score;
			player.name = (string)user["name"];
			player.id = id;

			if (player.isLocalPlayer)
			{
				localPlayerStats = player;
			}

			else
			{
				leaderboardsList.Add(player);
			}
		}
		
		// Highest score first: comparing y to x turns 300, 900 into 900, 300.
		leaderboardsList.Sort((x,y) => {return y.score.CompareTo(x.score);});
		OnLeaderBoardsDownloaded();
	}

	void FacebookDefaultHandler(FBResult result)
	{
		if (!String.IsNullOrEmpty(result.Error))
		{
			Debug.Log("Facebook: callback error => " + result.Error);

			if (PendingCallback != null)
				PendingCallback(false);
		}

		else
		{
			Debug.Log("Facebook: Callback succeeded" + result.Text);

			if (PendingCallback != null)
				PendingCallback(true);

			
		}

		// The callback is used once, for either outcome.
		PendingCallback = null;
	}

	public void SubmitScore(int score)
	{
		// When logged out, nothing is sent and no callback fires, so a pending score sync stays
		// flagged.
		if(FB.IsLoggedIn)
		{
			Dictionary<string, string> formData = new Dictionary<string, string>();
			formData["score"] = score.ToString();
			FB.API("me/scores", HttpMethod.POST, SubmitScoreCallback, formData);
		}
	}
	
	void SubmitScoreCallback(FBResult result)
	{
		if (!String.IsNullOrEmpty(result.Error))
		{
			if (showDebug)
				Debug.Log("Facebook: callback error => " + result.Error);

			// The sync that failed to submit still loads the leaderboards.
			if (shouldLoadLeaderBoardsUponScoreSubmission)
			{
				shouldLoadLeaderBoardsUponScoreSubmission = false;
				GetLeaderBoards();
			}
		}
		
		else
		{
			if (showDebug)
				Debug.Log("Facebook: Submit score succeeded" + result.Text);

			if (shouldLoadLeaderBoardsUponScoreSubmission)
			{
				shouldLoadLeaderBoardsUponScoreSubmission = false;
				GetLeaderBoards(); // refresh leaderboards
			}
			
		}
	}

	public void PostScore(Action<bool> OnPostScoreResult)
	{
		PendingCallback = OnPostScoreResult;

		if (!FB.IsLoggedIn)
		{
			ActionToFinish = PostScore;

			if (showDebug)
				Debug.Log ("FB: auto login from post summary screen start");

			LogIn();
		}

		else
		{
			StartCoroutine (PostScoreCoroutine());
		}
	}

	IEnumerator PostScoreCoroutine ()
	{
		// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
		yield return new WaitForEndOfFrame ();
		Texture2D scoreTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);

		scoreTexture.ReadPixels (new Rect(0,0,Screen.width, Screen.height), 0, 0);
		scoreTexture.Apply ();

		byte[] scoreImage = scoreTexture.EncodeToPNG ();
		// Only the PNG bytes are needed after encoding, so the texture is destroyed.
		Destroy (scoreTexture);
		WWWForm form = new WWWForm ();

		form.AddBinaryData ("image", scoreImage, "DriftZoneScore.png");
		FB.API ("me/photos", HttpMethod.POST, FacebookDefaultHandler, form);
	}

	public void PostScreenshot(Action<bool> OnPostScreenResult)
	{
		PendingCallback = OnPostScreenResult;

		if (!FB.IsLoggedIn)
		{
			ActionToFinish = PostScreenshot;

			if (showDebug)
				Debug.Log ("FB: auto login from post screenshot start");

			LogIn();
		}

		else if (takingScreenshot == false)
		{
			// takingScreenshot blocks new captures until FinishScreenPost or CancelScreenPost
			// resets it.
			takingScreenshot = true;

			StartCoroutine (PostScreenShotCoroutine());
		}
	}

	IEnumerator PostScreenShotCoroutine()
	{
		yield return new WaitForEndOfFrame ();

		screenshotTexture = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenshotTexture.ReadPixels (new Rect(0,0,Screen.width, Screen.height), 0, 0);
		screenshotTexture.Apply ();

		// The capture waits in screenshotTexture for FinishScreenPost, which sends it with the
		// message, or for CancelScreenPost.
		if (captureScreenLayout != null)
		{
			captureScreenLayout.OnScreenCaptured(screenshotTexture);
		}
	}

	public void CancelScreenPost()
	{
		takingScreenshot = false;
		captureScreenLayout = null;
		screenshotTexture = null;
	}

	public void FinishScreenPost(string message)
	{
		// Needs a capture first; after CancelScreenPost the texture is null and this call throws
		// NullReferenceException.
		byte[] scoreImage = screenshotTexture.EncodeToPNG ();
		WWWForm form = new WWWForm ();
		form.AddBinaryData ("image", scoreImage, "DriftZone.png");
		form.AddField("message", message);
		FB.API ("me/photos", HttpMethod.POST, FacebookDefaultHandler, form);

		captureScreenLayout = null;
		takingScreenshot = false;
	}

	public void LikeFanPage(Action<bool> OnLikeResult)
	{
		PendingCallback = OnLikeResult;

		if (!FB.IsLoggedIn)
		{
			ActionToFinish = LikeFanPage;

			if (showDebug)
				Debug.Log ("FB: auto login from like page start");

			LogIn();
		}

		else
		{
			Debug.Log ("Like");
			FB.API("/YOUR_FANPAGE_POST_ID/likes", HttpMethod.POST, FacebookDefaultHandler);
		}
	}

	[Serializable]
	public class FacebookPlayer
	{
		public string name;
		public string id;
		public int score;
		public bool isLocalPlayer;
	}
}
