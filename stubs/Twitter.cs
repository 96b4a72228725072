// Stand-in for the Twitter sign-in and sharing plug-in (TwitterAndroid, TwitterAndroidManager):
// no network. A local user logs in at once and the plug-in's events fire at once, as they would
// on success; the updates posted are kept.
using System;
using System.Collections;
using System.Collections.Generic;

public class TwitterAndroid
{
	// For tests: when set, the user refuses the login and is not logged in.
	public static bool refuseLogin;

	// The updates posted, in order.
	public static List<string> posts = new List<string>();

	static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret)
	{
	}

	public static bool isLoggedIn()
	{
		return loggedIn && !refuseLogin;
	}

	public static void showLoginDialog()
	{
		if (refuseLogin)
		{
			loggedIn = false;
			TwitterAndroidManager.loginDidFail("The user refused the login.");
			return;
		}
		loggedIn = true;
		TwitterAndroidManager.loginDidSucceed("localplayer");
	}

	// Answers with the posted status { "text" }.
	public static void postUpdate(string status)
	{
		if (!isLoggedIn())
		{
			TwitterAndroidManager.requestFailed("Not logged in.");
			return;
		}
		posts.Add(status);
		Hashtable response = new Hashtable();
		response["text"] = status;
		TwitterAndroidManager.requestSucceeded(response);
	}
}

public class TwitterAndroidManager
{
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> loginDidFailEvent;
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> requestFailedEvent;

	internal static void requestSucceeded(object response)
	{
		if (requestSucceededEvent != null)
			requestSucceededEvent(response);
	}

	internal static void loginDidFail(string error)
	{
		if (loginDidFailEvent != null)
			loginDidFailEvent(error);
	}

	internal static void loginDidSucceed(string username)
	{
		if (loginDidSucceedEvent != null)
			loginDidSucceedEvent(username);
	}

	internal static void requestFailed(string error)
	{
		if (requestFailedEvent != null)
			requestFailedEvent(error);
	}
}
