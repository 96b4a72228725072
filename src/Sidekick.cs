/*
 * Runs a single lazily created side character that slides in and out along a fixed horizontal
 * line, speaks voice clips with subtitles and mouth animation, reacts to hits, and plays scripted
 * dialogues in turn with Frogo. All timed work runs as ActionNodes in the inherited actions list.
 * Each node pairs a coroutine with a handler that inserts an incoming node at index 0 or 1.
 * Dialogues are chains of callbacks stored in meCb and waltCb. Each callback drops the line just
 * spoken from a captured list and starts the other speaker's next line. The callbacks read these
 * fields at call time, so starting another dialogue mid-chain redirects a running one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ICallable = Boo.Lang.ICallable;

[Serializable]
public class Sidekick : Drone
{
	/// <summary>
	/// Set only by getInstance; instances made by the constructor or getNew do not register here.
	/// </summary>
	[NonSerialized]
	public static Sidekick instance;
	/// <summary>
	/// Runs after Frogo finishes a line during a dialogue; a no-op until a dialogue method replaces
	/// it.
	/// </summary>
	public ICallable waltCb;
	/// <summary>
	/// Runs after this character finishes a dialogue line; replaced by each dialogue method.
	/// </summary>
	public ICallable meCb;
	/// <summary>
	/// Keys of clips spoken after a stun; init appends both keys on every call.
	/// </summary>
	public List<string> complaints;
	/// <summary>
	/// Set by appear and cleared by disappear and by a landed hit, so only one hit counts per
	/// appearance.
	/// </summary>
	public bool hittable;
	/// <summary>
	/// Clip key most recently passed to speak, used by stopTalking; it is never cleared.
	/// </summary>
	public string saying;
	
	public Sidekick() : base()
	{
		this.waltCb = new ActionCallable(delegate () {});
		this.meCb = new ActionCallable(delegate () {});
		this.complaints = new List<string>();
	}

	public static Sidekick getInstance()
	{
		if (Sidekick.instance == null)
		{
			Sidekick.instance = new Sidekick();
		}
		return Sidekick.instance;
	}

	/// <summary>
	/// Registers animator settings under the first child object, which also holds the renderer and
	/// audio sources used elsewhere; fillMissingValues runs before the dictionary is stored.
	/// </summary>
	public override void init(GameObject g)
	{
		base.init(g);
		this.setAnimationSpeed(1);
		this.points = 0;
		this.damage = 0;
		this.collisionRadius = 3f;
		complaints.Add("whatAreYouDoing");
		complaints.Add("dontTouchMe");
		Dictionary<string,float> props = this.setAnimatorProperties();
		AnimatorProperties.getInstance().fillMissingValues(props);
		AnimatorProperties.getInstance().map[this.gameObject.transform.GetChild(0).gameObject] = props;
	}

	public override float getInnerCollisionRadius()
	{
		return 3f;
	}

	/// <summary>
	/// Slides in, speaks the clip, then vanish clears pending actions and slides out.
	/// </summary>
	public virtual void appearSayDisappear(string name)
	{
		this.appear(true);
		this.meSays(name, new ActionCallable(this.vanish));
	}

	public virtual IEnumerator move(ActionNode action)
	{
		yield return null;
	}

	public override bool wantsToAttack()
	{
		return false;
	}

	/// <summary>
	/// Sprite sheet of 8 columns by 4 rows at 12 fps; speak uses row 1 or 2, stunned uses row 3,
	/// and row 0 is the resting row.
	/// </summary>
	public override Dictionary<string,float> setAnimatorProperties()
	{
		Dictionary<string,float> props = new Dictionary<string,float>();
		props.Add("colCount", 8f);
		props.Add("rowCount", 4f);
		props.Add("fps", 12f);
		return props;
	}

	public override Drone getNew()
	{
		return new Sidekick();
	}

	public override int getDamage()
	{
		return (int)this.damage;
	}

	public override void hitMe()
	{
		this.doHitMe();
	}

	/// <summary>
	/// The stun node is sent to the head action; its queueSpeaking handler keeps only speaking
	/// nodes that arrive during the stun.
	/// </summary>
	public override void doHitMe()
	{
		if (this.hittable)
		{
			if (Globals.debug()) Debug.Log("hit sidekick");
			this.hittable = false;
			ICallable stun = new CompilerGenerated.ActionCoroutine(this.stunned);
			this.actions[0].send(new ActionNode("stunning", stun, new CompilerGenerated.ActionHandler(this.queueSpeaking)));
		}
	}

	public override void badHitMe()
	{
		this.doHitMe();
	}

	/// <summary>
	/// The chain ends when waltCb finds both lists empty and calls meCb directly, which then fires
	/// the fireworks event.
	/// </summary>
	public virtual void lastDialogue()
	{
		Globals.showPauseButton = false;
		List<string> waltLines = new List<string>();
		waltLines.Add("walt_ende1");
		waltLines.Add("walt_ende2");
		waltLines.Add("walt_ende3");
		List<string> sidekickLines = new List<string>();
		sidekickLines.Add("sidekick_ende1");
		sidekickLines.Add("sidekick_ende2");
		this.meCb = new ActionCallable(delegate ()
		{
			if (sidekickLines.Count > 0)
			{
				sidekickLines.RemoveAt(0);
			}
			if (waltLines.Count > 0)
			{
				// Order: walt_ende1, sidekick_ende1, walt_ende2, sidekick_ende2 then slide out,
				// walt_ende3, then fireworks once waltLines is empty.
				Frogo.getMe().meSays(waltLines[0], this.waltCb, false);
			}
			else
			{
				Observer.getInstance().fireEvent("fireworks");
			}
		});
		this.waltCb = new ActionCallable(delegate ()
		{
			if (waltLines.Count > 0)
			{
				waltLines.RemoveAt(0);
			}
			if (sidekickLines.Count > 1)
			{
				this.meSays(sidekickLines[0], this.meCb);
			}
			else if (sidekickLines.Count == 1)
			{
				// Last sidekick line: slide out first, then hand back to meCb so Frogo still says
				// walt_ende3.
				this.meSays(sidekickLines[0], new ActionCallable(delegate ()
				{
					sidekickLines.RemoveAt(0);
					this.disappear(true);
					this.meCb.Call(new object[0]);
				}));
			}
			else
			{
				this.meCb.Call(new object[0]);
			}
		});
		Frogo.getMe().meSays(waltLines[0], this.waltCb);
	}

	/// <summary>
	/// Trace: this character says skGreat, meCb removes it and Frogo says bet, then waltCb removes
	/// bet and, with no sidekick lines left, hides the skip button and slides out.
	/// </summary>
	public virtual void thirdDialogue()
	{
		List<string> waltLines = new List<string>();
		waltLines.Add("bet");
		List<string> sidekickLines = new List<string>();
		sidekickLines.Add("skGreat");
		this.meCb = new ActionCallable(delegate ()
		{
			if (sidekickLines.Count > 0)
			{
				sidekickLines.RemoveAt(0);
			}
			if (waltLines.Count > 0)
			{
				Frogo.getMe().meSays(waltLines[0], this.waltCb);
			}
		});
		this.waltCb = new ActionCallable(delegate ()
		{
			if (waltLines.Count > 0)
			{
				waltLines.RemoveAt(0);
			}
			if (sidekickLines.Count == 0)
			{
				Globals.showSkipButton = false;
				this.disappear(true);
			}
		});
		this.meSays(sidekickLines[0], this.meCb);
	}

	/// <summary>
	/// A single line, after which the character slides out.
	/// </summary>
	public virtual void secondDialogue()
	{
		List<string> sidekickLines = new List<string>();
		sidekickLines.Add("fine");
		this.meSays(sidekickLines[0], new ActionCallable(delegate ()
		{
			if (sidekickLines.Count > 0)
			{
				sidekickLines.RemoveAt(0);
			}
			this.disappear(true);
		}));
	}

	public virtual void disappear()
	{
		this.disappear(false);
	}

	/// <summary>
	/// With moveOut, the position snaps to x=35 and a slide to x=100 is inserted at the front of
	/// actions. Without it, the sprite is hidden at once. Either way, hits stop counting.
	/// </summary>
	public virtual void disappear(bool moveOut)
	{
		Vector2 destination = new Vector2(100.0f, 8.0f);
		Vector2 current = new Vector2(35.0f, 8.0f);
		if (moveOut)
		{
			this.coordinates = current;
			ICallable disappeared = new CompilerGenerated.ActionCoroutine((ActionNode action) => this.slideOut(destination));
			ICallable queue = new CompilerGenerated.ActionHandler(this.queueSecond);
			this.actions.Insert(0, new ActionNode("disappearing", disappeared, queue));
		}
		else
		{
			this.gameObject.transform.GetChild(0).gameObject.renderer.enabled = false;
		}
		this.hittable = false;
	}

	public virtual void appear()
	{
		this.appear(false);
	}

	/// <summary>
	/// The renderer is enabled before the slide, so the sprite is visible as it moves from x=100 to
	/// x=35.
	/// </summary>
	public virtual void appear(bool moveIn)
	{
		Vector2 start = new Vector2(100.0f, 8.0f);
		Vector2 destination = new Vector2(35.0f, 8.0f);
		if (this.gameObject == null) this.gameObject = GameObject.Find("AdamsSidekick");
		this.gameObject.transform.GetChild(0).gameObject.renderer.enabled = true;
		if (moveIn)
		{
			this.coordinates = start;
			ICallable appeared = new CompilerGenerated.ActionCoroutine((ActionNode action) => this.slideIn(destination));
			ICallable queue = new CompilerGenerated.ActionHandler(this.queueSecond);
			this.actions.Insert(0, new ActionNode("appearing", appeared, queue));
		}
		this.hittable = true;
	}

	public virtual void firstDialogue()
	{
		// sidekickLines are spoken by this character and waltLines by Frogo; they alternate
		// help, kidding, need, great, remember.
		List<string> waltLines = new List<string>();
		waltLines.Add("kidding");
		waltLines.Add("great");
		List<string> sidekickLines = new List<string>();
		sidekickLines.Add("help");
		sidekickLines.Add("need");
		sidekickLines.Add("remember");
		this.meCb = new ActionCallable(delegate ()
		{
			if (sidekickLines.Count > 0)
			{
				sidekickLines.RemoveAt(0);
			}
			if (waltLines.Count > 0)
			{
				Frogo.getMe().meSays(waltLines[0], this.waltCb, false);
			}
			else
			{
				Tongue.getInstance().setVisibility(true);
				Tongue.getInstance().active = true;
			}
		});
		this.waltCb = new ActionCallable(delegate ()
		{
			if (waltLines.Count > 0)
			{
				waltLines.RemoveAt(0);
			}
			if (sidekickLines.Count > 1)
			{
				this.meSays(sidekickLines[0], this.meCb);
			}
			else if (sidekickLines.Count == 1)
			{
				// After the third line, the character slides out, the tutorial animation starts,
				// and the tongue is hidden and deactivated; meCb is not called again.
				this.meSays(sidekickLines[0], new ActionCallable(delegate ()
				{
					sidekickLines.RemoveAt(0);
					this.disappear(true);
					TutorialAnimation.activate(true);
					Globals.showSkipButton = false;
					Tongue.getInstance().setVisibility(false);
					Tongue.getInstance().active = false;
				}));
			}
		});
		this.meSays(sidekickLines[0], this.meCb);
	}

	/// <summary>
	/// Stops the clip and hides the subtitle without running the clip's callback, so a dialogue
	/// chain waiting on it does not advance.
	/// </summary>
	public virtual void stopTalking()
	{
		if (this.saying != null && this.saying != String.Empty)
		{
			Globals.stopClipByName(this.gameObject.transform.GetChild(0).gameObject, this.saying);
			Subtitles.getInstance().hideSubtitle(this.saying);
		}
	}

	public virtual void meSays(string clipName)
	{
		this.meSays(clipName, new ActionCallable(delegate () {}));
	}

	public virtual void meSays(string clipname, ICallable cb)
	{
		this.meSays(clipname, cb, false);
	}

	public virtual void meSays(string clipname, Action cb)
	{
		this.meSays(clipname, new ActionCallable(cb));
	}

	/// <summary>
	/// By default the speaking node is sent to the head action; overrideLastAction replaces the
	/// head node instead.
	/// </summary>
	public virtual void meSays(string clipname, ICallable cb, bool overrideLastAction)
	{
		GameObject gameobj = this.gameObject.transform.GetChild(0).gameObject;
		ICallable speaking = new CompilerGenerated.ActionCoroutine((ActionNode action) => this.speak(clipname, cb, gameobj));
		ICallable stunning = null;
		// Declared before assignment so the lambda can pass itself as the handler of the speaking
		// node it re-creates.
		stunning = new CompilerGenerated.ActionHandler((ActionNode action) =>
		{
			// A stun arriving during speech runs first, and a fresh speaking node is queued behind
			// it, so the line restarts from the beginning after the stun.
			if (action.getLabel() == "stunning")
			{
				this.actions.Insert(0, action);
				this.actions.Insert(1, new ActionNode("speaking", speaking, stunning));
			}
			else if (action.getLabel() == "speaking")
			{
				this.actions.Insert(1, action);
			}
		});
		if (!overrideLastAction) this.actions[0].send(new ActionNode("speaking", speaking, stunning));
		else this.actions[0] = new ActionNode("speaking", speaking, stunning);
	}

	/// <summary>
	/// Keeps subtitles and the mouth animation up for the clip's full length, then calls cb before
	/// hiding the subtitle.
	/// </summary>
	private IEnumerator speak(string clipname, ICallable cb, GameObject gameobj)
	{
		this.saying = clipname;
		if (Globals.debug()) Debug.Log("sidekick: " + clipname);
		Subtitles.getInstance().showSubtitle(clipname);
		// The integer overload excludes the upper bound, so this picks row 1 or 2.
		float rowNumber = UnityEngine.Random.Range(1, 3);
		Dictionary<string,float> props = this.animator.props;
		Tongue.getInstance().setVisibility(false);
		props["rowNum"] = rowNumber;
		if (!Globals.paused) props["mode"] = (0.0f);
		this.animator.setStaticProps();
		// The animator resets the row and mode through this callback and stops the clip.
		this.animator.registerCallback(new ActionCallable(delegate ()
		{
			Tongue.getInstance().setVisibility(true);
			Globals.stopClipByName(gameobj, clipname);
			props["mode"] = (0f);
			props["rowNum"] = (0f);
			this.animator.setStaticProps();
		}));
		this.animator.resume();
		// While paused, no audio plays and there is no wait, so cb runs after one frame.
		if (!Globals.paused)
		{
			AudioSource src = null;
			Component[] components = gameobj.GetComponents(typeof(AudioSource));
			for (int i = 0; i < components.Length; i++)
			{
				AudioSource candidate = (AudioSource)components[i];
				// If several sources share the clip name, the last one found is used.
				if (candidate.clip.name == clipname)
				{
					src = candidate;
				}
			}
			if (src != null)
			{
				// With sound effects off, the clip is not played, but the loop below still waits
				// its length, so subtitle timing is unchanged.
				if (Globals.sfxEnabled)
				{
					src.PlayOneShot(src.clip);
				}
				float audiostart = Time.time;
				while (Time.time < audiostart + src.clip.length)
				{
					yield return null;
				}
			}
			this.animator.reset();
			this.animator.resume();
		}
		yield return null;
		cb.Call(new object[0]);
		Subtitles.getInstance().hideSubtitle(clipname);
		yield return null;
	}

	/// <summary>
	/// Moves right 75 units per second of smoothed frame time and stops once the squared distance
	/// is at most 300 times that frame time. At 60 fps, each step is about 1.25 units, and it stops
	/// within about 2.2 units, so covering 65 units takes roughly 0.9 s.
	/// </summary>
	private IEnumerator slideOut(Vector2 destination)
	{
		while ((this.coordinates - destination).sqrMagnitude > 300 * Globals.getSmoothDeltaTime())
		{
			this.addToAbstractCoords(new Vector2((Globals.getSmoothDeltaTime() * 75.0f), 0.0f));
			yield return null;
		}
		this.gameObject.transform.GetChild(0).gameObject.renderer.enabled = false;
		yield return null;
	}

	/// <summary>
	/// Same stepping as slideOut but leftward, and the sprite stays visible at the end.
	/// </summary>
	private IEnumerator slideIn(Vector2 destination)
	{
		while ((this.coordinates - destination).sqrMagnitude > 300 * Globals.getSmoothDeltaTime())
		{
			this.addToAbstractCoords(new Vector2((-Globals.getSmoothDeltaTime() * 75.0f), 0.0f));
			yield return null;
		}
	}

	internal void queueSecond(ActionNode action)
	{
		this.actions.Insert(1, action);
	}

	/// <summary>
	/// Clearing must come first, because disappear inserts its slide at index 0 and the idle node
	/// is then sent to that head.
	/// </summary>
	internal void vanish()
	{
		this.actions.Clear();
		this.disappear(true);
		this.actions[0].send(new ActionNode("idle", new CompilerGenerated.ActionCoroutine(this.idle), new CompilerGenerated.ActionHandler(this.queueFirst)));
	}

	/// <summary>
	/// Never finishes, so it holds the queue until a node is placed ahead of it.
	/// </summary>
	internal IEnumerator idle(ActionNode action)
	{
		while (true)
		{
			yield return null;
		}
	}

	internal void queueFirst(ActionNode action)
	{
		this.actions.Insert(0, action);
	}

	/// <summary>
	/// Shows row 3 for half a second, returns to row 0, then says a random complaint; the index
	/// range covers every entry.
	/// </summary>
	internal IEnumerator stunned(ActionNode action)
	{
		Dictionary<string,float> props = animator.props;
		animator.reset();
		props["rowNum"] = 3f;
		animator.setStaticProps();
		animator.resume();
		float starttime = Time.time;
		while (Time.time < starttime+0.5f)
		{
			yield return null;
		}
		animator.reset();
		props["rowNum"] = 0f;
		animator.setStaticProps();
		animator.resume();
		yield return null;
		this.meSays(this.complaints[UnityEngine.Random.Range(0, this.complaints.Count)]);
	}

	/// <summary>
	/// Only speaking nodes are kept, placed right after the running stun.
	/// </summary>
	internal void queueSpeaking(ActionNode action)
	{
		if (action.getLabel() == "speaking") this.actions.Insert(1, action);
	}
}
