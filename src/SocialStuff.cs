/*
 * Wraps Facebook and Twitter sharing for the highscore screen. Facebook actions need a valid
 * session plus publish permissions. Without them, init logs in or reuses the session, requests
 * publish permissions, and runs the queued callback once reauthorization succeeds. Posting a score
 * chains three requests (the user, an app token, then the score) and finally reloads friends'
 * scores into the highscore list. Twitter sharing initializes the plugin and posts a fixed update
 * once logged in. Failures end in HighscoreList.showError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SocialStuff
{
    /// <summary>
    /// Typed as object; getInstance creates a SocialStuff on first use and casts it back.
    /// </summary>
    [NonSerialized]
    public static object instance;
    /// <summary>
    /// Set only by the reauthorization handlers; together with a valid session it lets sharing skip
    /// init.
    /// </summary>
    public bool reauthorized;
    public FacebookAndroid FacebookPlatform;
    public TwitterAndroid TwitterPlatform;
    public TwitterAndroidManager TwitterPlatformManager;
    [NonSerialized]
    private System.Action reauthorizationCallback;
    
    [NonSerialized]
    public static string appId = "YOUR_FACEBOOK_APP_ID";
    public static SocialStuff getInstance()
    {
        if (RuntimeServices.EqualityOperator(instance, null))
        {
            instance = new SocialStuff();
        }
        return ((SocialStuff)instance);
    }
    
    public virtual void postOwnScore()
    {
        if (Globals.debug())
        {
            Debug.Log("getting user id");
        }
        // The "me" result is read as a Hashtable and captured as data; its id is used two
        // callbacks deeper when posting the score.
        Facebook.instance.graphRequest("me", delegate(string error, object result)
        {
            if (error != null)
            {
                if (Globals.debug())
                {
                    Debug.LogError(error);
                }
                HighscoreList.showError();
            }
            else
            {
                Hashtable data = result as Hashtable;
                if (Globals.debug())
                {
                    Debug.Log("getting app access token");
                }
                Facebook.instance.getAppAccessToken(appId, "YOUR_FACEBOOK_APP_SECRET", delegate(string accessToken)
                {
                    if (Globals.debug())
                    {
                        Debug.Log("posting score");
                    }
                    Facebook.instance.postScore((string)data["id"], (int)Globals.getMaxHighscore(), delegate(bool success)
                    {
                        if (success)
                        {
                            if (Globals.debug())
                            {
                                Debug.Log("FB score post done!");
                            }
                            Observer.getInstance().fireEvent("facebook");
                            HighscoreList.showSuccessPosting();
                        }
                        else
                        {
                            if (Globals.debug())
                            {
                                Debug.Log("FB score post failed!");
                            }
                            HighscoreList.showError();
                        }
                        // Friends' scores reload whether the post succeeded or failed.
                        getFriendsScores();
                    }
);
                }
);
            }
        }
);
    }
    
    public virtual void getFriendsScores()
    {
        // The list is replaced before the request is sent, so the screen shows loading with an
        // empty list until the callback fills it.
        HighscoreList.showLoading();
        HighscoreList.friends = new List<HighscoreListEntry>();
        if (Globals.debug())
        {
            Debug.Log("getting friends\' scores");
        }
        Facebook.instance.getFriendsScores(appId, delegate(string error, object result)
        {
            if (error != null)
            {
                Debug.LogError(error);
                HighscoreList.showError();
            }
            else
            {
                if (Globals.debug())
                {
                    Debug.Log("retrieved friends scores");
                }
                short count = 0;
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator((result as Hashtable)["data"]);
                while (enumerator.MoveNext())
                {
                    Hashtable entry = (Hashtable)enumerator.Current;
                    // The check runs before Add, so at most ten entries are kept in response
                    // order; e.g. with 15 results, the first 10 are added.
                    if (count >= 10)
                    {
                        break;
                    }
                    // Each entry reads user.id, user.name and score; the score is converted to
                    // text and parsed as an integer.
                    HighscoreList.friends.Add(new HighscoreListEntry(((string)(((Hashtable)entry["user"])["id"])), ((string)(((Hashtable)entry["user"])["name"])), UnityBuiltins.parseInt(entry["score"].ToString()), null));
                    UnityRuntimeServices.Update(enumerator, entry);
                    count++;
                }
                // Sorted with HighscoreListEntry.compare and then reversed, giving the opposite of
                // that comparer's order.
                HighscoreList.friends.Sort(new Comparison<HighscoreListEntry>(HighscoreListEntry.compare));
                HighscoreList.friends.Reverse();
                // loading is cleared only on success; the error path shows an error instead.
                HighscoreList.loading = false;
                if (Globals.debug())
                {
                    Debug.Log("friends count: " + HighscoreList.friends.Count);
                }
            }
        }
);
    }
    
    public virtual void inviteToFb()
    {
        if (Globals.debug())
        {
            Debug.Log("showing request dialog");
        }
        Dictionary<string, string> requestDict = new Dictionary<string, string>();
        requestDict["message"] = "Can you beat me at playing \"Walt The Frog?!\"?";
        FacebookAndroid.showDialog("apprequests", requestDict);
    }
    
    public virtual void fbSessionOpened()
    {
        if (Globals.debug())
        {
            Debug.Log("login to facebook completed");
        }
        if (Globals.debug())
        {
            Debug.Log("reauthorizing with publish permissions");
        }
        // Unsubscribed so a later session-opened event does not request publish permissions again;
        // registerHandlers subscribes it anew on the next init.
        FacebookManager.sessionOpenedEvent -= fbSessionOpened;
        // The outcome of this request arrives through the reauthorization events wired in
        // registerHandlers.
        FacebookAndroid.reauthorizeWithPublishPermissions(new string[]{"publish_stream", "publish_actions", "user_games_activity"}, FacebookSessionDefaultAudience.Everyone);
    }
    
    public virtual void fbReauthorizationSucceeded()
    {
        if (Globals.debug())
        {
            Debug.Log("reauthorization succeeded");
        }
        reauthorized = true;
    }
    
    /// <summary>
    /// Failure clears reauthorized, so the next share or invite goes through init again.
    /// </summary>
    public virtual void fbReauthorizationFailed(string error)
    {
        if (Globals.debug())
        {
            Debug.Log("reauthorization failed");
        }
        if (Globals.debug())
        {
            Debug.Log(error);
        }
        HighscoreList.showError();
        reauthorized = false;
    }
    
    public virtual void fbLoginFailedEvent(string error)
    {
        if (Globals.debug())
        {
            Debug.Log("facebook login failed! error message follows:");
        }
        if (Globals.debug())
        {
            Debug.Log(error);
        }
        HighscoreList.showError();
    }
    
    public virtual void dialogCompletedEvent(string url)
    {
        if (Globals.debug())
        {
            Debug.Log("dialogCompletedWithUrlEvent");
        }
        if (Globals.debug())
        {
            Debug.Log(url);
        }
    }
    
    public virtual void dialogFailedEvent(string error)
    {
        if (Globals.debug())
        {
            Debug.Log("dialogFailedEvent");
        }
        if (Globals.debug())
        {
            Debug.Log(error);
        }
        HighscoreList.showError();
    }
    
    public virtual void facebokDialogCompleted()
    {
        if (Globals.debug())
        {
            Debug.Log("dialogCompletedEvent");
        }
    }
    
    public virtual void dialogDidNotCompleteEvent()
    {
        if (Globals.debug())
        {
            Debug.Log("dialogDidNotCompleteEvent");
        }
    }
    
    public virtual void init()
    {
        // Passes a no-op callable so reauthorization success triggers nothing extra.
        init(new FunctionCallable(args => null));
    }
    
    public virtual void init(Boo.Lang.ICallable cb)
    {
        if (Globals.debug())
        {
            Debug.Log("initializing facebook platform");
        }
        FacebookAndroid.init();
        if (Globals.debug())
        {
            Debug.Log("initialized facebook platform");
        }
        if (Globals.debug())
        {
            Debug.Log("registering event handlers");
        }
        // Registered before login or reauthorization starts, since their outcomes arrive only
        // through these events.
        registerHandlers(cb);
        // A missing token or an invalid session starts a login, and sessionOpenedEvent then calls
        // fbSessionOpened; otherwise the session is reused and publish permissions are requested
        // directly.
        if (FacebookAndroid.getAccessToken() == null || !(FacebookAndroid.isSessionValid()))
        {
            if (Globals.debug())
            {
                Debug.Log("trying to login to facebook");
            }
            FacebookAndroid.login();
        }
        else
        {
            fbSessionOpened();
        }
    }
    
    public virtual void registerHandlers(Boo.Lang.ICallable cb)
    {
        // Removing the handlers first stops repeated init calls from stacking duplicate
        // subscriptions.
        deregisterHandlers();
        FacebookManager.sessionOpenedEvent += fbSessionOpened;
        FacebookManager.loginFailedEvent += fbLoginFailedEvent;
        FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedEvent;
        FacebookManager.dialogFailedEvent += dialogFailedEvent;
        FacebookManager.dialogCompletedEvent += facebokDialogCompleted;
        FacebookManager.dialogDidNotCompleteEvent += dialogDidNotCompleteEvent;
        FacebookManager.reauthorizationFailedEvent += fbReauthorizationFailed;
        FacebookManager.reauthorizationSucceededEvent += fbReauthorizationSucceeded;
        // The previous wrapper is removed before being replaced, so only the latest cb runs on
        // success; removing a null delegate leaves the event unchanged.
        FacebookManager.reauthorizationSucceededEvent -= reauthorizationCallback;
        reauthorizationCallback = delegate()
        {
            cb.Call(new object[] {});
        }
;
        FacebookManager.reauthorizationSucceededEvent += reauthorizationCallback;
    }
    
    /// <summary>
    /// reauthorizationCallback is not removed here; registerHandlers handles it separately.
    /// </summary>
    public virtual void deregisterHandlers()
    {
        FacebookManager.sessionOpenedEvent -= fbSessionOpened;
        FacebookManager.loginFailedEvent -= fbLoginFailedEvent;
        FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedEvent;
        FacebookManager.dialogFailedEvent -= dialogFailedEvent;
        FacebookManager.dialogCompletedEvent -= facebokDialogCompleted;
        FacebookManager.dialogDidNotCompleteEvent -= dialogDidNotCompleteEvent;
        FacebookManager.reauthorizationFailedEvent -= fbReauthorizationFailed;
        FacebookManager.reauthorizationSucceededEvent -= fbReauthorizationSucceeded;
    }
    
    public virtual void shareOnFB()
    {
        // With a valid, reauthorized session the score posts at once; otherwise the post waits for
        // reauthorization success after init.
        if (FacebookAndroid.isSessionValid() && reauthorized)
        {
            postOwnScore();
        }
        else
        {
            init(new FunctionCallable(args => { postOwnScore(); return null; }));
        }
    }
    
    public virtual void getFBScores()
    {
        // Does nothing without a valid, reauthorized session.
        if (FacebookAndroid.isSessionValid() && reauthorized)
        {
            getFriendsScores();
        }
    }
    
    public virtual void inviteFriends()
    {
        if (FacebookAndroid.isSessionValid() && reauthorized)
        {
            inviteToFb();
        }
        else
        {
            // The invite dialog opens only after reauthorization succeeds.
            init(new FunctionCallable(args => { inviteToFb(); return null; }));
        }
    }
    
    public virtual void postMessage()
    {
        // The update text embeds the current max highscore.
        TwitterAndroid.postUpdate("...achieved a new highscore of " + Globals.getMaxHighscore() + " while playing #WaltTheFrog on my mobile. Try to beat me: https://www.facebook.com/appcenter/waltthefrog");
    }
    
    public virtual void twitterInitializedEvent()
    {
        // Posts at once when already logged in; otherwise a successful login posts through
        // twitterLoginDidSucceedEvent.
        if (TwitterAndroid.isLoggedIn())
        {
            postMessage();
        }
        else
        {
            TwitterAndroid.showLoginDialog();
        }
    }
    
    public virtual void twitterLoginDidSucceedEvent(string username)
    {
        if (Globals.debug())
        {
            Debug.Log("loginDidSucceedEvent");
        }
        postMessage();
    }
    
    public virtual void twitterLoginDidFailEvent(string error)
    {
        if (Globals.debug())
        {
            Debug.Log("loginDidFailEvent. error: " + error);
        }
        HighscoreList.showError();
    }
    
    public virtual void twitterRequestSucceededEvent(object response)
    {
        if (Globals.debug())
        {
            Debug.Log("requestSucceededEvent");
        }
        HighscoreList.showSuccessPosting();
    }
    
    public virtual void twitterRequestFailedEvent(string error)
    {
        if (Globals.debug())
        {
            Debug.Log("requestFailedEvent. error: " + error);
        }
        HighscoreList.showError();
    }
    
    public virtual void twitterPostSucceededEvent()
    {
        if (Globals.debug())
        {
            Debug.Log("postSucceededEvent");
        }
        HighscoreList.showSuccessPosting();
    }
    
    public virtual void twitterPostFailedEvent(string error)
    {
        if (Globals.debug())
        {
            Debug.Log("requestFailedEvent. error: " + error);
        }
        HighscoreList.showError();
    }
    
    /// <summary>
    /// The login handler is removed before it is added again, so one login posts the update once.
    /// </summary>
    public virtual void shareOnTwitter()
    {
        // The plugin is initialized on every share, before the handlers are attached and the login
        // state is checked.
        TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
        TwitterAndroidManager.loginDidSucceedEvent -= twitterLoginDidSucceedEvent;
        TwitterAndroidManager.loginDidSucceedEvent += twitterLoginDidSucceedEvent;
        TwitterAndroidManager.loginDidFailEvent += twitterLoginDidFailEvent;
        TwitterAndroidManager.requestSucceededEvent += twitterRequestSucceededEvent;
        TwitterAndroidManager.requestFailedEvent += twitterRequestFailedEvent;
        // Called directly rather than waiting for an event, so posting or the login dialog starts
        // right away.
        twitterInitializedEvent();
    }
}
