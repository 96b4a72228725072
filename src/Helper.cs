/*
 * Drives the score display and the friends' highscore screen built on the shared Highscore object,
 * plus a particle size clamp and a level marker collidable. HighscoreBehaviour fades the score
 * digits in while a game runs or a highscore screen is open, and plays a grow-and-shrink animation
 * on the multiplier digits each time a "MultiplyerPlusPlus" event arrives. HighscoreList reads
 * that behaviour's Highscore, enlarges and moves it when a highscore screen opens, restores its
 * gameplay layout when the screens close, and draws the friends list or a status texture chosen by
 * static flags. HighscoreListEntry holds one friend's score and fills its 160x160 picture from a
 * Facebook graph request. HighscoreList.Start needs the object named "Highscore" and a charSheet
 * texture to exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.SerializableAttribute()]
public class HighscoreBehaviour:MonoBehaviour
{
  /// <summary>
  /// Added in order tex0 to tex9 to the list that Highscore receives for the eight main digits.
  /// </summary>
  public Texture2D tex0;
  public Texture2D tex1;
  public Texture2D tex2;
  public Texture2D tex3;
  public Texture2D tex4;
  public Texture2D tex5;
  public Texture2D tex6;
  public Texture2D tex7;
  public Texture2D tex8;
  public Texture2D tex9;
  /// <summary>
  /// Added in order mtex0 to mtex9 to the list that Highscore receives for the two multiplier
  /// digits.
  /// </summary>
  public Texture2D mtex0;
  public Texture2D mtex1;
  public Texture2D mtex2;
  public Texture2D mtex3;
  public Texture2D mtex4;
  public Texture2D mtex5;
  public Texture2D mtex6;
  public Texture2D mtex7;
  public Texture2D mtex8;
  public Texture2D mtex9;
  public Highscore highscore;
  /// <summary>
  /// True while the child GUITextures are visible; reset only acts when it is false, so fading in
  /// and resizing run once per change from hidden to shown.
  /// </summary>
  public bool onoff;
  public bool plopMulti;
  public bool scaleBack;
  /// <summary>
  /// Current multiplier scale, moved from 1 to 2 and back by Update; a float field starts at 0,
  /// which still lets the first grow animation begin.
  /// </summary>
  public float scaleFactor;
  public float scaleStartTime;
  /// <summary>
  /// Finds the digit objects by name and builds the Highscore, so this must run before anything
  /// reads highscore.
  /// </summary>
  public virtual  void  Start ()
  {
    var textures = new List<Texture2D>();
    textures.Add(tex0);
    textures.Add(tex1);
    textures.Add(tex2);
    textures.Add(tex3);
    textures.Add(tex4);
    textures.Add(tex5);
    textures.Add(tex6);
    textures.Add(tex7);
    textures.Add(tex8);
    textures.Add(tex9);
    var multis = new List<Texture2D>();
    multis.Add(mtex0);
    multis.Add(mtex1);
    multis.Add(mtex2);
    multis.Add(mtex3);
    multis.Add(mtex4);
    multis.Add(mtex5);
    multis.Add(mtex6);
    multis.Add(mtex7);
    multis.Add(mtex8);
    multis.Add(mtex9);
    var digits = new List<GameObject>();
    // Looks up "hs01" to "hs08" and then "multi01" and "multi02"; GameObject.Find gives null for a
    // missing name and that null is still added.
    for (var i = 1; i <= 8; i++)
      digits.Add(GameObject.Find("hs0" + i));
    var multiDigits = new List<GameObject>();
    for (var i = 1; i <= 2; i++)
      multiDigits.Add(GameObject.Find("multi0" + i));
    highscore = new Highscore(digits, textures, multiDigits, multis);
    // Each event restarts the grow phase from the current time; Update does the animating.
    Observer.getInstance().registerListener("MultiplyerPlusPlus", this, new ActionCallable(() => {
        this.plopMulti = true;
        this.scaleStartTime = Time.time;
      }
    ));
  }
  
  /// <summary>
  /// Chooses visibility first, then runs at most one phase of the multiplier animation per frame.
  /// </summary>
  public virtual  void  Update ()
  {
    // Shown during unpaused play; otherwise hidden unless the between-screen, menu highscore,
    // Facebook or Twitter confirmation view is open.
    if (!Globals.paused && Globals.gameStart)
      reset();
    else if (!ZwischenScreenBehaviour.showHighscore && !Menu.showHighscore && !Menu.showFBConfirmation && !Menu.showTwitterConfirmation)
    {
      // Clearing onoff lets the next reset fade the digits back in and reapply the gameplay sizes.
      this.onoff = false;
      var renderers = gameObject.GetComponentsInChildren<GUITexture>();
      foreach (var renderer in renderers)
      {
        var color = renderer.color;
        color.a = 0;
        renderer.color = color;
      }
    }
    else
      reset();
    // Lerp clamps its t to 0..1, so growth takes 1/3 s; 0.1 s after the event t is 0.3 and
    // scaleFactor is 1.3.
    if (plopMulti && !(scaleFactor >= 2))
    {
      this.scaleFactor = Mathf.Lerp(1.0f, 2.0f, 3 * (Time.time - scaleStartTime));
      highscore.scaleMulti(scaleFactor);
      // Handing over to the shrink phase at exactly 2 keeps the two phases from running on the
      // same values.
      if (scaleFactor >= 2.0f)
      {
        this.plopMulti = false;
        this.scaleBack = true;
        this.scaleStartTime = Time.time;
      }
    }
    // With a factor of 2 the shrink lasts 0.5 s; 0.25 s after growth ends t is 0.5 and scaleFactor
    // is 1.5.
    if (scaleBack && !(scaleFactor <= 1))
    {
      this.scaleFactor = Mathf.Lerp(2.0f, 1.0f, 2 * (Time.time - scaleStartTime));
      highscore.scaleMulti(scaleFactor);
      if (scaleFactor <= 1.0f)
        this.scaleBack = false;
    }
  }
  
  /// <summary>
  /// Makes every child GUITexture fully opaque and sets gameplay digit size and spacing, scaled by
  /// Globals.screenScale.
  /// </summary>
  public virtual  void  reset ()
  {
    if (!this.onoff)
    {
      var renderers = gameObject.GetComponentsInChildren<GUITexture>();
      foreach (var renderer in renderers)
      {
        var color = renderer.color;
        color.a = 1.0f;
        renderer.color = color;
      }
      this.onoff = true;
      highscore.width = (int)(25 * Globals.screenScale.x);
      highscore.height = (int)(40 * Globals.screenScale.y);
      highscore.widthOffset = (int)(40 * Globals.screenScale.x);
      highscore.heightOffset = (int)(20 * Globals.screenScale.y);
    }
  }
  public virtual  void  Main (  )
  {
  }
}
/// <summary>
/// One friend's highscore row; the picture starts as a blank 160x160 texture that a later download
/// fills in.
/// </summary>
[System.SerializableAttribute()]
public class HighscoreListEntry
{
  public  string userId;
  public  string userName;
  public  int score;
  public  Texture2D photo;
  public  bool photoGrabbed;
  public  bool photoGrabRoutineStarted;
  public HighscoreListEntry ( string userId ,  string userName ,  int score ,  Texture2D photo )
  {
    this.userId = userId;
    this.userName = userName;
    this.score = score;
    this.photo = photo;
  }
  
  /// <summary>
  /// Returns the same Texture2D at once on every call, so OnGUI can draw it before the download
  /// finishes and shows the image once it is loaded.
  /// </summary>
  public virtual  Texture2D getPicture ()
  {
    if (photo == null)
    {
      if (Globals.debug())
        Debug.Log("initializing texture");
      this.photo = new Texture2D(160, 160);
      if (Globals.debug())
        Debug.Log("initialized texture");
    }
    // The two flags let only one graph request start; after an error photoGrabRoutineStarted stays
    // true, so later calls start no new request.
    if (!photoGrabbed && !photoGrabRoutineStarted)
    {
      this.photoGrabRoutineStarted = true;
      Facebook.instance.graphRequest(userId + "/picture?redirect=false&width=160&height=160", new System.Action<string, object>((error, result) =>
        {
          if (Globals.debug())
            Debug.Log("facebook picture request done");
          if (error != null)
          {
            if (Globals.debug())
              Debug.Log(error);
          }
          else
          {
            // The response must be a Hashtable whose "data" entry is a Hashtable with a string
            // "url"; the download coroutine runs on the scene's HighscoreList component.
            var url = ((result as Hashtable)["data"] as Hashtable)["url"] as string;
            if (Globals.debug())
              Debug.Log("picture url: " + url);
            ((HighscoreList)GameObject.Find("GUIFuck").GetComponent(typeof(HighscoreList))).StartCoroutine(grabPhoto(url));
          }
        }
      ));
    }
    return photo;
  }
  
  /// <summary>
  /// Downloads the picture URL, waits for WWW to finish, and then writes the image into photo.
  /// </summary>
  public virtual  IEnumerator grabPhoto ( string url )
  {
    if (Globals.debug())
      Debug.Log("starting picture download");
    var www = new WWW(url);
    yield return www;
    if (Globals.debug())
      Debug.Log("finished picture download");
    // Loading into the existing photo texture updates the texture that getPicture already
    // returned.
    www.LoadImageIntoTexture(photo);
    if (Globals.debug())
      Debug.Log("loaded to texture");
    this.photoGrabRoutineStarted = false;
    this.photoGrabbed = true;
    yield return null;
  }
  
  /// <summary>
  /// Orders entries by ascending score, in the form List.Sort accepts as a comparison.
  /// </summary>
  public static  int compare ( HighscoreListEntry a ,  HighscoreListEntry b )
  {
    return a.score.CompareTo(b.score);
  }
}
/// <summary>
/// Draws the Facebook friends highscore screen and its status popups and moves the shared Highscore
/// digits between menu and gameplay layouts.
/// </summary>
[System.SerializableAttribute()]
public class HighscoreList:MonoBehaviour
{
  public SmoothScroll scroller;
  public Vector2 scrollPosition;
  public float scrollFactor;
  public bool playingSound;
  public float scaleTime;
  public float scaleFactor;
  public Texture2D fbLoginButton;
  public Texture2D fbLoginButtonPop;
  public Texture2D fbInviteButton;
  public Texture2D fbInviteButtonPop;
  [System.NonSerialized]
  public static  float iconWidth;
  [System.NonSerialized]
  public static  float iconHeight;
  [System.NonSerialized]
  public static  float textWidth;
  [System.NonSerialized]
  public static  float textHeight;
  /// <summary>
  /// Status flags shared by every instance; showError, showSuccessPosting and showLoading each set
  /// exactly one of the three.
  /// </summary>
  [System.NonSerialized]
  public static  bool loading;
  [System.NonSerialized]
  public static  bool error;
  [System.NonSerialized]
  public static  bool success;
  [System.NonSerialized]
  public static  float successTime;
  public Texture2D errorTex;
  public Texture2D successTex;
  public Texture2D loadingTex;
  public Texture2D noFriendsTex;
  public Texture2D seeFriendsTex;
  public Texture2D yourHighscoreTex;
  public Texture2D highscoreEntryBG;
  /// <summary>
  /// Pixel blocks for digits 0 to 9 cut from charSheet, indexed by digit value in createPointsTex.
  /// </summary>
  public ColorArray[] texsPixels;
  public Texture2D charSheet;
  public float w;
  public float h;
  public Texture2D[] rankTexs;
  [System.NonSerialized]
  public static  Highscore highscore;
  [System.NonSerialized]
  public static  HighscoreBehaviour highscoreBehaviour;
  [System.NonSerialized]
  public static  bool showingHighscore;
  public bool repositionedHighscore;
  [System.NonSerialized]
  public static  List<HighscoreListEntry> friends;
  public Font font;
  public Font fontSmall;
  public Font fontBackup;
  public float maxLen;
  public GUIStyle textStyle;
  public Rect iconPos;
  public Rect bgPos;
  public Rect rankingPos;
  public Rect textPos;
  /// <summary>
  /// Scales the layout sizes, builds the rank textures and takes the Highscore reference; friends
  /// is reset here to an empty list.
  /// </summary>
  public virtual  void  Start ()
  {
    this.scrollPosition = Vector2.zero;
    iconWidth = 160;
    iconHeight = 160;
    textWidth = 400;
    textHeight = 90;
    iconWidth *= Globals.screenScale.x;
    iconHeight *= Globals.screenScale.y;
    textWidth *= Globals.screenScale.x;
    textHeight *= Globals.screenScale.y;
    this.scrollFactor = 8;
    this.playingSound = false;
    this.scaleTime = 0.75f;
    this.scaleFactor = 50;
    friends = new List<HighscoreListEntry>();
    // charSheet is read as 10 columns by 2 rows; a 500x100 sheet gives cells of w 50 and h 50.
    this.w = charSheet.width / 10f;
    this.h = charSheet.height / 2f;
    this.texsPixels = Globals.getPointsTexsPixels(charSheet);
    this.rankTexs = new Texture2D[10];
    // rankTexs[0] shows "1" and rankTexs[9] shows "10", so showFriend can draw ranks only for
    // indices 0 to 9.
    for (var i = 1; i <= 10; i++)
      this.rankTexs[i - 1] = createPointsTex(i.ToString());
    // Requires an object named "Highscore" carrying HighscoreBehaviour; its highscore may not be
    // built yet here, see drawHighscore.
    highscoreBehaviour = (HighscoreBehaviour)GameObject.Find("Highscore").GetComponent(typeof(HighscoreBehaviour));
    highscore = highscoreBehaviour.highscore;
    this.maxLen = 0;
    this.scroller = new SmoothScroll(2, scrollFactor);
    this.textStyle = new GUIStyle();
    this.textStyle.normal.textColor = new Color(0, 0, 0);
  }
  
  /// <summary>
  /// Lays the digit blocks side by side; "10" gives a texture 2w wide with "1" at x 0 and "0" at x
  /// w, and points may hold only the characters 0 to 9, or int.Parse throws.
  /// </summary>
  public virtual  Texture2D createPointsTex ( string points )
  {
    var tex = new Texture2D((int)(w * points.Length), (int)h);
    for (var i = 1; i <= points.Length; i++)
      tex.SetPixels((int)((i - 1) * w), 0, (int)w, (int)h, texsPixels[int.Parse(points[i - 1].ToString())].elements);
    tex.Apply();
    return tex;
  }
  
  /// <summary>
  /// Applies the gameplay digit size again and centres the start position on screen before
  /// re-laying out the digits.
  /// </summary>
  public virtual  void  repositionHighscore ()
  {
    // The display's Highscore, built by now, also where this Start ran first (see drawHighscore).
    highscore = highscoreBehaviour.highscore;
    highscore.width = (int)(25 * Globals.screenScale.x);
    highscore.height = (int)(40 * Globals.screenScale.y);
    highscore.widthOffset = (int)(40 * Globals.screenScale.x);
    highscore.heightOffset = (int)(20 * Globals.screenScale.y);
    highscore.startPos = new Vector2((Screen.width - highscore.width) / 2, (Screen.height - highscore.height) / 2);
    highscore.positionDigits();
    highscore.positionBeginAndEnd();
  }
  
  /// <summary>
  /// Lays the digits out bigger, in the upper part of the screen, and shows the stored maximum
  /// highscore instead of the running score.
  /// </summary>
  public virtual  void  drawHighscore ()
  {
    var offsetY = 0;
    // Covers the case where this Start ran before HighscoreBehaviour.Start had built the
    // Highscore, and took the empty one that the field held until then.
    if (highscore != highscoreBehaviour.highscore)
      highscore = highscoreBehaviour.highscore;
    var renderers = highscoreBehaviour.gameObject.GetComponentsInChildren<GUITexture>();
    foreach (var renderer in renderers)
    {
      // Hides only the multiplier textures by name; the main digits keep their alpha.
      if ((bool)renderer.texture && renderer.texture.name.StartsWith("multi"))
      {
        var color = renderer.color;
        color.a = 0;
        renderer.color = color;
      }
    }
    highscore.width = (int)(35 * Globals.screenScale.x);
    highscore.height = (int)(55 * Globals.screenScale.y);
    highscore.heightOffset = offsetY;
    // Starts four digit widths from the left, and vertically above centre by 30 scaled pixels plus
    // 0.8 of the scaled heading texture height.
    highscore.startPos = new Vector2(highscore.width * 4, (Screen.height - highscore.height) / 2 - 30 * Globals.screenScale.y - 0.8f * yourHighscoreTex.height * Globals.screenScale.y);
    highscore.positionDigits();
    highscore.positionBeginAndEnd();
    highscore.showHighscore(Globals.getMaxHighscore());
  }
  
  /// <summary>
  /// Each row takes iconHeight plus 60, with one extra row; 3 friends and iconHeight 160 give
  /// maxLen 4 * 220 = 880.
  /// </summary>
  public virtual  void  Update ()
  {
    if (Menu.showHighscore)
    {
      this.maxLen = (friends.Count + 1) * (iconHeight + 60);
      this.scrollPosition = scroller.scroll(Input.touchCount, Input.touches, scrollPosition, 0, maxLen);
    }
  }
  
  /// <summary>
  /// showingHighscore and repositionedHighscore make drawHighscore run once when a highscore or
  /// confirmation view opens and repositionHighscore once when all of them close.
  /// </summary>
  public virtual  void  OnGUI ()
  {
    var loginButtonWidth = 840 / 2f;
    var loginButtonHeight = 141 / 2f;
    if ((Menu.showHighscore || Menu.showFBConfirmation || Menu.showTwitterConfirmation) && !showingHighscore)
    {
      drawHighscore();
      showingHighscore = true;
      this.repositionedHighscore = false;
    }
    if (!Menu.showHighscore && !Menu.showFBConfirmation && !Menu.showTwitterConfirmation && !repositionedHighscore)
    {
      repositionHighscore();
      showingHighscore = false;
      this.repositionedHighscore = true;
    }
    if (Menu.showHighscore || Menu.showFBConfirmation || Menu.showTwitterConfirmation)
      GUI.DrawTexture(new Rect((Screen.width - yourHighscoreTex.width * Globals.screenScale.x) / 2, 10 * Globals.screenScale.y, yourHighscoreTex.width * Globals.screenScale.x, yourHighscoreTex.height * Globals.screenScale.y), yourHighscoreTex);
    // The list or login prompt appears only when no status popup is active; the branches below
    // pick loading, error or success textures.
    if (Menu.showHighscore && !loading && !deferredSuccessPopup() && !error)
    {
      loading = false;
      GUI.depth = 69;
      if (SocialStuff.getInstance().reauthorized)
      {
        if (friends.Count > 0)
        {
          this.scrollPosition = GUI.BeginScrollView(new Rect(120 * Globals.screenScale.x, iconHeight, Screen.width - 25, Screen.height), scrollPosition, new Rect(0, 0, Screen.width - 75, maxLen));
          for (var i = 0; i < friends.Count; i++)
            showFriend(friends[i], i);
          GUI.EndScrollView();
        }
        else
        {
          // The button is 840/2 by 141/2 before scaling, and the int casts turn 70.5 into 70.
          var buttonWidth = (int)loginButtonWidth;
          var buttonHeight = (int)loginButtonHeight;
          var textureWidth = 681;
          var textureHeight = 83;
          buttonWidth = (int)(buttonWidth * Globals.screenScale.x);
          buttonHeight = (int)(buttonHeight * Globals.screenScale.y);
          textureWidth = (int)(textureWidth * Globals.screenScale.x);
          textureHeight = (int)(textureHeight * Globals.screenScale.y);
          // The 681x83 message is centred and then moved up by half its height, and the button
          // sits just under it at (Screen.height + textureHeight) / 2.
          GUI.DrawTexture(new Rect((Screen.width - textureWidth) / 2, (Screen.height - textureHeight) / 2 - textureHeight / 2, textureWidth, textureHeight), noFriendsTex);
          var invButtonStyle = new GUIStyle();
          invButtonStyle.active.background = fbInviteButtonPop;
          invButtonStyle.normal.background = fbInviteButton;
          if (GUI.Button(new Rect((Screen.width - buttonWidth) / 2, (Screen.height + textureHeight) / 2, buttonWidth, buttonHeight), "", invButtonStyle))
            SocialStuff.getInstance().inviteFriends();
        }
      }
      else
      {
        var buttonWidth2 = (int)loginButtonWidth;
        var buttonHeight2 = (int)loginButtonHeight;
        var textureWidth2 = 681;
        var textureHeight2 = 83;
        buttonWidth2 = (int)(buttonWidth2 * Globals.screenScale.x);
        buttonHeight2 = (int)(buttonHeight2 * Globals.screenScale.y);
        textureWidth2 = (int)(textureWidth2 * Globals.screenScale.x);
        textureHeight2 = (int)(textureHeight2 * Globals.screenScale.y);
        GUI.DrawTexture(new Rect((Screen.width - textureWidth2) / 2, (Screen.height - textureHeight2) / 2 - textureHeight2 / 2, textureWidth2, textureHeight2), seeFriendsTex);
        var loginButtonStyle = new GUIStyle();
        loginButtonStyle.active.background = fbLoginButtonPop;
        loginButtonStyle.normal.background = fbLoginButton;
        if (GUI.Button(new Rect((Screen.width - buttonWidth2) / 2, (Screen.height + textureHeight2) / 2, buttonWidth2, buttonHeight2), "", loginButtonStyle))
        {
          var social = SocialStuff.getInstance();
          // After Facebook init completes, the callback fetches the friends' scores.
          social.init(new ActionCallable(() => social.getFriendsScores()));
        }
      }
    }
    else if (loading && !success && !error && !deferredSuccessPopup())
    {
      var textureWidth = 681;
      var textureHeight = 83;
      textureWidth = (int)(textureWidth * Globals.screenScale.x);
      textureHeight = (int)(textureHeight * Globals.screenScale.y);
      GUI.DrawTexture(new Rect((Screen.width - textureWidth) / 2, (Screen.height - textureHeight) / 2 - textureHeight / 2, textureWidth, textureHeight), loadingTex);
    }
    else if (!loading && !success && error && !deferredSuccessPopup())
    {
      var textureWidth = 681;
      var textureHeight = 83;
      textureWidth = (int)(textureWidth * Globals.screenScale.x);
      textureHeight = (int)(textureHeight * Globals.screenScale.y);
      GUI.DrawTexture(new Rect((Screen.width - textureWidth) / 2, (Screen.height - textureHeight) / 2 - textureHeight / 2, textureWidth, textureHeight), errorTex);
    }
    else if (!loading && success && !error || deferredSuccessPopup())
    {
      // && binds tighter than ||, so the success texture shows on a clean success state or
      // whenever the deferred popup window is open.
      var textureWidth = 681;
      var textureHeight = 83;
      textureWidth = (int)(textureWidth * Globals.screenScale.x);
      textureHeight = (int)(textureHeight * Globals.screenScale.y);
      GUI.DrawTexture(new Rect((Screen.width - textureWidth) / 2, (Screen.height - textureHeight) / 2 - textureHeight / 2, textureWidth, textureHeight), successTex);
    }
  }
  
  /// <summary>
  /// True for 1.5 s after successTime; successTime starts at 0, and without the Time.time &gt; 2
  /// check the popup would also appear during the first 1.5 s of the game.
  /// </summary>
  public virtual  bool deferredSuccessPopup ()
  {
    return Time.time <= successTime + 1.5f && Time.time > 2;
  }
  
  /// <summary>
  /// Draws one row: photo inset on its background, rank number left of it, name and score in two
  /// lines to the right; the caller's skin font is saved and restored.
  /// </summary>
  public virtual  void  showFriend ( HighscoreListEntry f ,  int i )
  {
    fontBackup = GUI.skin.font;
    GUI.skin.font = fontSmall;
    // Rows are spaced by iconHeight plus 60 scaled pixels, measured inside the scroll view.
    this.iconPos = new Rect(100, i * (iconHeight + 60 * Globals.screenScale.y), iconWidth, iconHeight);
    this.bgPos = new Rect(iconPos.x, iconPos.y, highscoreEntryBG.width * Globals.screenScale.x, highscoreEntryBG.height * Globals.screenScale.y);
    this.rankingPos = new Rect(bgPos.x - 30 * Globals.screenScale.x, bgPos.y, w, h);
    this.iconPos.x += 25 * Globals.screenScale.x;
    this.iconPos.y += 28 * Globals.screenScale.y;
    this.textPos = new Rect(iconPos.x + iconWidth + 20 * Globals.screenScale.x, iconPos.y, textWidth, textHeight);
    GUI.DrawTexture(this.iconPos, f.getPicture());
    GUI.DrawTexture(this.bgPos, highscoreEntryBG);
    // i indexes the ten rank textures, so it must stay below 10.
    GUI.DrawTexture(this.rankingPos, rankTexs[i]);
    GUI.Label(this.textPos, f.userName, this.textStyle);
    this.textPos.y += textHeight;
    GUI.skin.font = font;
    GUI.Label(this.textPos, f.score.ToString(), this.textStyle);
    GUI.skin.font = fontBackup;
  }
  
  /// <summary>
  /// Turns on the error texture and clears the other two states.
  /// </summary>
  public static  void  showError (  )
  {
    HighscoreList.error = true;
    HighscoreList.success = false;
    HighscoreList.loading = false;
  }
  
  /// <summary>
  /// Also stamps successTime, which opens the 1.5 s window in deferredSuccessPopup.
  /// </summary>
  public static  void  showSuccessPosting (  )
  {
    HighscoreList.error = false;
    HighscoreList.success = true;
    HighscoreList.loading = false;
    HighscoreList.successTime = Time.time;
  }
  
  public static  void  showLoading (  )
  {
    HighscoreList.error = false;
    HighscoreList.success = false;
    HighscoreList.loading = true;
  }
  public virtual  void  Main (  )
  {
  }
}
/// <summary>
/// Caps every live particle of the legacy ParticleEmitter at maxSize each frame.
/// </summary>
[System.SerializableAttribute()]
public class MaxParticleSizeNew:MonoBehaviour
{
  public float maxSize = 20;
  public virtual  void  Update ()
  {
    // The clamped array is assigned back at the end so the emitter takes the new sizes.
    var particles = particleEmitter.particles;
    for (var i = 0; i < particleEmitter.particleCount; i++)
    {
      if (!(particles[i].size <= maxSize))
        particles[i].size = maxSize;
    }
    particleEmitter.particles = particles;
  }
  public virtual  void  Main (  )
  {
  }
}
/// <summary>
/// Marks a level on a world map and runs its callback the first time a MovingContainer overlaps it,
/// until reset restores the callback.
/// </summary>
[System.SerializableAttribute()]
public class LevelMarker:Collidable
{
  public  string world;
  public  string level;
  public  Boo.Lang.ICallable fun;
  public  Boo.Lang.ICallable backupfun;
  public LevelMarker ( GameObject gameObject ,  string world ,  string level ,  Boo.Lang.ICallable fun )
  {
    this.gameObject = gameObject;
    this.world = world;
    this.level = level;
    this.backupfun = fun;
    this.fun = fun;
  }
  
  /// <summary>
  /// On a hit it returns an action that runs the old callback and leaves a no-op in fun, so later
  /// overlaps return harmless actions; every other case returns a no-op action.
  /// </summary>
  public override  System.Action collides ( Collidable other )
  {
    if (other is MovingContainer)
    {
      // Measures distance along x only, against the sum of both collision radii.
      var xDistance = Mathf.Abs(other.coordinates.x - this.coordinates.x);
      if (xDistance <= collisionRadius + other.collisionRadius)
      {
        // Captures the callback before replacing it; the returned action must call the captured
        // one, because fun is the no-op from then on.
        var oldFun = fun;
        fun = new ActionCallable(() =>
          {
          });
        return (() =>
          {
            // The marker passes itself, which LevelMarkerBehaviour's callback reads; the no-op
            // ActionCallable swapped in above ignores it.
            oldFun.Call(new object[] { this });
          });
      }
    }
    return (() =>
      {
      });
  }
  
  /// <summary>
  /// Updates the abstract coordinates from the renderer's transform position, and returns the world
  /// position unchanged.
  /// </summary>
  public override  Vector3 transformToNaturalCoords ()
  {
    this.coordinates = getAbstractCoords(gameObject.renderer.transform.position);
    return gameObject.transform.position;
  }
  
  /// <summary>
  /// Restores the original callback so the marker can fire again; Unity's bool test on gameObject
  /// is false for a destroyed object, which skips the coordinate refresh.
  /// </summary>
  public virtual  void  reset ()
  {
    this.fun = this.backupfun;
    if (this.gameObject)
      transformToNaturalCoords();
  }
  
  /// <summary>
  /// Sorts by world and then by level as strings, so level "10" comes before "2" in the same world.
  /// </summary>
  public static  int compare ( LevelMarker a ,  LevelMarker b )
  {
    return a.world.CompareTo(b.world) != 0 ? a.world.CompareTo(b.world) : a.level.CompareTo(b.level);
  }
}
