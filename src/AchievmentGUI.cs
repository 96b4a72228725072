/*
 * Draws a scrollable list of achievements while Menu.showAchievements is set, and shows newly
 * earned achievements as popups, one at a time. Start scales the base icon and text sizes by
 * Globals.screenScale and builds the text styles. Update recomputes the scroll length and passes
 * touch input to the SmoothScroll. OnGUI lays out the list inside a scroll view and then shows the
 * head of displayQueue. The static addToDisplayQueue appends achievements and sets startTime when
 * the queue was empty; display removes the head once more than four seconds have passed since
 * startTime.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AchievmentGUI : MonoBehaviour
{
	public SmoothScroll scroller;
	public Vector2 scrollPosition;
	[System.NonSerialized]
	public static float iconWidth;
	[System.NonSerialized]
	public static float iconHeight;
	[System.NonSerialized]
	public static float textWidth;
	[System.NonSerialized]
	public static float textHeight;
	[System.NonSerialized]
	public static float startTime;
	[System.NonSerialized]
	public static float nextPopupTime;
	public float scrollFactor;
	public bool playingSound;
	public float scaleTime;
	public float scaleFactor;
	[System.NonSerialized]
	public static float iWidth;
	[System.NonSerialized]
	public static float iHeight;
	[System.NonSerialized]
	public static float tWidth;
	[System.NonSerialized]
	public static float tHeight;
	[System.NonSerialized]
	public static List<Achievement> displayQueue;
	public List<Achievement> achievements;
	public Rect iconPos;
	public Rect textPos;
	public Texture2D iconTex;
	public string headline;
	public string text;
	/// <summary>
	/// Height of the scroll view's content: one row of iconHeight + 5 per achievement, plus one
	/// spare row.
	/// </summary>
	public float maxLen;
	public Font font;
	public Font headlineFont;
	public Font fontBackup;
	public GUIStyle textStyle;
	public GUIStyle outlineTextStyle;
	/// <summary>
	/// Pixel offset of the black copies that drawLabelWithOutline draws behind a label.
	/// </summary>
	public float outlineStrength;
	public AchievmentGUI()
	{
	}
	public virtual void Start()
	{
		scrollPosition = Vector2.zero;
		iconWidth = 160;
		iconHeight = 160;
		textWidth = 600;
		textHeight = 75;
		// Base sizes are for a reference resolution. For example, with screenScale (0.5, 0.5) the
		// icon becomes 80x80 and the popup starts at 40x40.
		iconWidth *= Globals.screenScale.x;
		iconHeight *= Globals.screenScale.y;
		textWidth *= Globals.screenScale.x;
		textHeight *= Globals.screenScale.y;
		iWidth = iconWidth / 2f;
		iHeight = iconHeight / 2f;
		tWidth = textWidth / 2f;
		tHeight = textHeight / 2f;
		scrollFactor = 8f;
		playingSound = false;
		scaleTime = 0.75f;
		scaleFactor = 50f;
		maxLen = 0;
		// The queue is created only if null, which keeps any achievements already queued through
		// the static addToDisplayQueue.
		if (displayQueue == null) displayQueue = new List<Achievement>();
		scroller = new SmoothScroll(2f, scrollFactor);
		textStyle = new GUIStyle();
		textStyle.normal.textColor = new Color(0, 0.89411765f, 1f);
		textStyle.alignment = TextAnchor.MiddleLeft;
		outlineTextStyle = new GUIStyle();
		outlineTextStyle.normal.textColor = Color.black;
		outlineTextStyle.alignment = TextAnchor.MiddleLeft;
		outlineStrength = 1.5f;
	}
	public virtual void Update()
	{
		if (Menu.showAchievements)
		{
			// With 10 achievements and iconHeight 160 this gives (10 + 1) * 165 = 1815 pixels of
			// content.
			maxLen = (Achievements.getInstance().map.Count + 1) * (iconHeight + 5);
			scrollPosition = scroller.scroll(Input.touchCount, Input.touches, scrollPosition, 0, maxLen);
		}
	}
	public virtual void OnGUI()
	{
		if (Menu.showAchievements)
		{
			GUI.depth = 69;
			achievements = Achievements.getInstance().map;
			// The view starts 180 scaled pixels from the left, and its content height is the
			// maxLen last computed in Update.
			scrollPosition = GUI.BeginScrollView(new Rect(180 * Globals.screenScale.x, 0, Screen.width - 25, Screen.height), scrollPosition, new Rect(0, 0, Screen.width - 75, maxLen));
			for (int i = 0; i < achievements.Count; i++)
				showAchievement(achievements[i], i);
			GUI.EndScrollView();
		}
		// The popup is drawn whether or not the list is open.
		if (displayQueue.Count > 0)
			display(displayQueue[0]);
	}
	public virtual void display(Achievement a)
	{
		// nextPopupTime holds off the next popup for half a second after the previous one is removed.
		if (Time.time >= nextPopupTime)
		{
			// The popup is drawn while Time.time is at most four seconds past startTime. For
			// example, with startTime 10 it shows until 14; at 14.01 it is removed, and
			// nextPopupTime and startTime both become 14.51.
			if (startTime >= Time.time - Globals.getSmoothDeltaTime() || Time.time <= startTime + 4f)
			{
				// playingSound makes the clip play once per popup; it is cleared when the popup is
				// removed.
				if (!playingSound)
				{
					Globals.playClipByName(this.gameObject, "achievement");
					playingSound = true;
				}
				// Over the first half of scaleTime the popup grows by scaleFactor per second, over
				// the second half it shrinks by the same rate, and after that it snaps back to
				// half size. OnGUI runs for each GUI event, so it grows and shrinks only on the
				// frame's repaint event.
				if (Time.time <= startTime + scaleTime / 2 && Event.current.type == EventType.Repaint)
				{
					// With scaleTime 0.75 and scaleFactor 50, each size grows by about 50 * 0.375
					// = 18.75 pixels before shrinking back.
					iWidth += scaleFactor * Globals.getSmoothDeltaTime();
					iHeight += scaleFactor * Globals.getSmoothDeltaTime();
					tWidth += scaleFactor * Globals.getSmoothDeltaTime();
					tHeight += scaleFactor * Globals.getSmoothDeltaTime();
				}
				else
				{
					if (Time.time > startTime + scaleTime / 2 && Time.time <= startTime + scaleTime && Event.current.type == EventType.Repaint)
					{
						iWidth -= scaleFactor * Globals.getSmoothDeltaTime();
						iHeight -= scaleFactor * Globals.getSmoothDeltaTime();
						tWidth -= scaleFactor * Globals.getSmoothDeltaTime();
						tHeight -= scaleFactor * Globals.getSmoothDeltaTime();
					}
					else
					{
						if (Time.time > startTime + scaleTime)
						{
							iWidth = iconWidth / 2f;
							iHeight = iconHeight / 2f;
							tWidth = textWidth / 2f;
							tHeight = textHeight / 2f;
						}
					}
				}
				// The x position subtracts half of (iWidth - iconWidth) and the y position adds
				// half of (iHeight - iconHeight), so the rect moves as the popup size changes. The
				// text sits 20 scaled pixels right of the icon.
				iconPos = new Rect((Screen.width - iWidth - textWidth / 2) / 2 - (iWidth - iconWidth) / 2f, 60 * Globals.screenScale.y + (iHeight - iconHeight) / 2f, iWidth, iHeight);
				textPos = new Rect(iconPos.x + iWidth + 20 * Globals.screenScale.x, iconPos.y + 20 * Globals.screenScale.y, textWidth, textHeight);
				// Codes are 1-based numeric strings, so code "3" picks entry 2 of textures and
				// headlines. A non-numeric code makes int.Parse throw.
				iconTex = Achievements.getInstance().textures[int.Parse(a.code) - 1];
				headline = Achievements.getInstance().headlines[int.Parse(a.code) - 1];
				// The skin font is switched to the headline font and restored afterwards, so other
				// GUI drawing keeps its font.
				fontBackup = GUI.skin.font;
				GUI.skin.font = headlineFont;
				GUI.DrawTexture(iconPos, iconTex, ScaleMode.ScaleToFit);
				drawLabelWithOutline(textPos, headline);
				GUI.skin.font = fontBackup;
			}
			else
			{
				nextPopupTime = Time.time + 0.5f;
				startTime = nextPopupTime;
				displayQueue.RemoveAt(0);
				playingSound = false;
			}
		}
	}
	public virtual void showAchievement(Achievement a, int i)
	{
		// Rows are stacked iconHeight + 5 apart inside the scroll view; with a 160-pixel icon, row
		// 2 starts at 2 * 165 = 330.
		iconPos = new Rect(100, i * (iconHeight + 5), iconWidth, iconHeight);
		textPos = new Rect(iconPos.x + iconWidth + 20, iconPos.y + 20, textWidth, textHeight);
		// Texts, textures and headlines are indexed by list position here, while display indexes
		// them by code - 1.
		text = Achievements.getInstance().texts[i];
		// Locked achievements show the locked icon and headline but still show their own
		// description text.
		if (!a.state)
		{
			iconTex = Achievements.getInstance().lockedTex;
			headline = Achievements.getInstance().lockedHeadline;
		}
		else
		{
			iconTex = Achievements.getInstance().textures[i];
			headline = Achievements.getInstance().headlines[i];
		}
		fontBackup = GUI.skin.font;
		GUI.skin.font = headlineFont;
		GUI.Label(iconPos, iconTex);
		drawLabelWithOutline(textPos, headline);
		GUI.skin.font = font;
		// The description is drawn one text height below the headline, in the regular font.
		textPos.y = textPos.y + textHeight;
		drawLabelWithOutline(textPos, text);
		GUI.skin.font = fontBackup;
	}
	/// <summary>
	/// Draws four black copies offset from pos by (-s, 0), (+s, 0), (+s, -s) and (+s, +s), where s
	/// is outlineStrength, then the coloured text at pos. pos is a struct copy, so the caller's
	/// rect is unchanged.
	/// </summary>
	public virtual void drawLabelWithOutline(Rect pos, string s)
	{
		pos.x = pos.x - outlineStrength;
		GUI.Label(pos, s, outlineTextStyle);
		pos.x = pos.x + 2 * outlineStrength;
		GUI.Label(pos, s, outlineTextStyle);
		pos.y = pos.y - outlineStrength;
		GUI.Label(pos, s, outlineTextStyle);
		pos.y = pos.y + 2 * outlineStrength;
		GUI.Label(pos, s, outlineTextStyle);
		pos.y = pos.y - outlineStrength;
		pos.x = pos.x - outlineStrength;
		GUI.Label(pos, s, textStyle);
	}
	public static void addToDisplayQueue(Achievement a)
	{
		Menu.toggleGuiObject(true);
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(displayQueue, null))
			displayQueue = new List<Achievement>();
		// startTime is set only for the first queued item; later items get their start time when
		// display removes the one before.
		if (displayQueue.Count == 0)
			startTime = Time.time;
		displayQueue.Add(a);
	}
	public virtual void Main()
	{
	}
}
