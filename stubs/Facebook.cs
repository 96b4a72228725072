// Stand-in for the Facebook sign-in and sharing plug-in (Facebook, FacebookAndroid,
// FacebookManager): no network. A local user logs in at once and the plug-in's events fire at
// once, as they would on success; scores posted are kept by user and answered back as the
// friends' scores, in the shapes of the Graph API (Hashtable objects, ArrayList arrays).
using System;
using System.Collections;
using System.Collections.Generic;

public enum FacebookSessionDefaultAudience
{
	None,
	OnlyMe,
	Friends,
	Everyone
}

public class FacebookAndroid
{
	// For tests: when set, the user refuses the login and no session is valid.
	public static bool refuseLogin;

	static string accessToken;

	public static void init()
	{
	}

	public static bool isSessionValid()
	{
		return accessToken != null && !refuseLogin;
	}

	public static string getAccessToken()
	{
		return isSessionValid() ? accessToken : null;
	}

	public static void login()
	{
		if (refuseLogin)
		{
			accessToken = null;
			FacebookManager.loginFailed("The user refused the login.");
			return;
		}
		accessToken = "local-access-token";
		FacebookManager.sessionOpened();
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		if (!isSessionValid())
		{
			FacebookManager.reauthorizationFailed("No open session.");
			return;
		}
		FacebookManager.reauthorizationSucceeded();
	}

	public static void showDialog(string dialogType, Dictionary<string, string> options)
	{
		if (!isSessionValid())
		{
			FacebookManager.dialogFailed("No open session.");
			return;
		}
		FacebookManager.dialogCompletedWithUrl("fbconnect://success?request=1");
	}
}

public class FacebookManager
{
	public static event Action dialogCompletedEvent;
	public static event Action dialogDidNotCompleteEvent;
	public static event Action reauthorizationSucceededEvent;
	public static event Action sessionOpenedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
	public static event Action<string> dialogFailedEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<string> reauthorizationFailedEvent;

	internal static void sessionOpened()
	{
		if (sessionOpenedEvent != null)
			sessionOpenedEvent();
	}

	internal static void loginFailed(string error)
	{
		if (loginFailedEvent != null)
			loginFailedEvent(error);
	}

	internal static void reauthorizationSucceeded()
	{
		if (reauthorizationSucceededEvent != null)
			reauthorizationSucceededEvent();
	}

	internal static void reauthorizationFailed(string error)
	{
		if (reauthorizationFailedEvent != null)
			reauthorizationFailedEvent(error);
	}

	internal static void dialogCompletedWithUrl(string url)
	{
		if (dialogCompletedWithUrlEvent != null)
			dialogCompletedWithUrlEvent(url);
	}

	internal static void dialogFailed(string error)
	{
		if (dialogFailedEvent != null)
			dialogFailedEvent(error);
	}
}

public class Facebook
{
	// The local user, who logs in.
	public const string userId = "1";
	public const string userName = "Local Player";

	static Facebook theInstance = new Facebook();

	public static Facebook instance
	{
		get { return theInstance; }
	}

	// The scores posted, by user id.
	public Dictionary<string, int> scores = new Dictionary<string, int>();

	// "me" answers { "id", "name" }; "<id>/picture..." answers { "data": { "url" } }.
	public void graphRequest(string graphPath, Action<string, object> completionHandler)
	{
		if (!FacebookAndroid.isSessionValid())
		{
			completionHandler("No open session.", null);
			return;
		}
		Hashtable result = new Hashtable();
		if (graphPath == "me")
		{
			result["id"] = userId;
			result["name"] = userName;
		}
		else if (graphPath.Contains("/picture"))
		{
			Hashtable data = new Hashtable();
			data["url"] = "https://graph.facebook.com/" + graphPath.Substring(0, graphPath.IndexOf('/')) + "/picture";
			result["data"] = data;
		}
		else
		{
			completionHandler("Unknown graph path: " + graphPath, null);
			return;
		}
		completionHandler(null, result);
	}

	public void getAppAccessToken(string appId, string appSecret, Action<string> completionHandler)
	{
		completionHandler("local-app-access-token");
	}

	public void postScore(string userId, int score, Action<bool> completionHandler)
	{
		if (!FacebookAndroid.isSessionValid())
		{
			completionHandler(false);
			return;
		}
		scores[userId] = score;
		completionHandler(true);
	}

	// Answers { "data": [ { "user": { "id", "name" }, "score" }, ... ] }, the highest score first.
	public void getFriendsScores(string appId, Action<string, object> completionHandler)
	{
		if (!FacebookAndroid.isSessionValid())
		{
			completionHandler("No open session.", null);
			return;
		}
		List<KeyValuePair<string, int>> sorted = new List<KeyValuePair<string, int>>(scores);
		sorted.Sort((a, b) => b.Value.CompareTo(a.Value));
		ArrayList data = new ArrayList();
		foreach (KeyValuePair<string, int> score in sorted)
		{
			Hashtable user = new Hashtable();
			user["id"] = score.Key;
			user["name"] = score.Key == userId ? userName : score.Key;
			Hashtable entry = new Hashtable();
			entry["user"] = user;
			entry["score"] = (long)score.Value;
			data.Add(entry);
		}
		Hashtable result = new Hashtable();
		result["data"] = data;
		completionHandler(null, result);
	}
}
