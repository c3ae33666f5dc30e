// Stand-in for the Facebook SDK plug-in (not the SDK): Init and Login call back at once with a local
// player; API keeps posted scores in memory and answers the score reads in the Graph API's JSON
// shape; pictures answer a blank texture; other posts and feeds answer success. Each call is logged.
// Test-only hooks (never called by the game):
//   FB.SetTestLoginCancels(bool cancels)                 - true makes the player cancel Login
//   FB.SetTestScore(string id, string name, long score)  - keeps another player's score
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public enum HttpMethod { GET, POST }

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; private set; }

	internal FBResult(string text, string error, Texture2D texture) { Text = text; Error = error; Texture = texture; }
}

public static class FB
{
	const string LocalId = "local-player", LocalName = "Local Player";
	static bool loginCancels;
	static int postCount;
	static readonly Dictionary<string, KeyValuePair<string, long>> scores = new Dictionary<string, KeyValuePair<string, long>>();

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get { return IsLoggedIn ? LocalId : ""; } }

	public static void SetTestLoginCancels(bool cancels) { loginCancels = cancels; }

	public static void SetTestScore(string id, string name, long score) { scores[id] = new KeyValuePair<string, long>(name, score); }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		Debug.Log("FB: init");
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB: login" + (loginCancels ? " (cancelled)" : ""));
		if (!loginCancels) IsLoggedIn = true;
		Answer(callback, loginCancels ? "{\"cancelled\":true}" : "{\"is_logged_in\":true,\"user_id\":\"" + LocalId + "\"}", null);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, WWWForm form)
	{
		API(query, method, callback, form != null ? form.fields : null);
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		Debug.Log("FB: API " + method + " " + query);
		string path = query.TrimStart('/').Split('?')[0];
		if (path.EndsWith("/picture")) { Answer(callback, "", null, new Texture2D(50, 50)); return; }
		if (!IsLoggedIn) { Answer(callback, null, "User is not logged in"); return; }
		if (method == HttpMethod.POST)
		{
			string score;
			if (path == "me/scores" && formData != null && formData.TryGetValue("score", out score))
			{
				scores[LocalId] = new KeyValuePair<string, long>(LocalName, long.Parse(score));
				Answer(callback, "{\"success\":true}", null);
			}
			else Answer(callback, "{\"id\":\"" + (++postCount) + "\"}", null);
		}
		else if (path.EndsWith("/scores"))
		{
			var data = scores.Where(s => path != "me/scores" || s.Key == LocalId)
				.Select(s => new { score = s.Value.Value, user = new { id = s.Key, name = s.Value.Key } });
			Answer(callback, JsonSerializer.Serialize(new { data = data.ToList() }), null);
		}
		else Answer(callback, null, "Unsupported query: " + query);
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", FacebookDelegate callback = null)
	{
		Debug.Log("FB: feed " + link);
		Answer(callback, "{\"id\":\"" + (++postCount) + "\"}", null);
	}

	static void Answer(FacebookDelegate callback, string text, string error, Texture2D texture = null)
	{
		if (callback != null) callback(new FBResult(text, error, texture));
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }
	}
}
