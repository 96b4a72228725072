/*
 * Steps a GameObject's material through the cells of a sprite sheet, using the settings that
 * AnimatorProperties holds for that object. The constructor loads those settings and caches them
 * in fields. Each animate call counts frames until the next cell is due, then writes that cell's
 * offset and scale to _MainTex through Globals.setTextureStuff. pause, resume and reset control
 * playback, and the registered callback fires when a mode-2 run ends or when reset is called.
 */
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class SpriteAnimator {
	public int calls;
	public int index;
	public float deltaTime;
	public GameObject obj;
	public System.Boolean paused;
	public ICallable callback;
	public System.Collections.Generic.Dictionary<string, float> props;
	public float propsFPS;
	public float propsColCount;
	public float propsMaxCol;
	public float propsMode;
	public float propsRowCount;
	public float propsRowNum;
	public float propsScaleX;
	public float propsScaleY;
	public int direction;
	public Vector2 size;
	public Vector2 offset;
	public Vector2 scale;

	private class EmptyCallable : ICallable {
		public object Call(object[] args) {
			return null;
		}
	}

	public SpriteAnimator(GameObject obj) {
		this.callback = new EmptyCallable();
		this.calls = 0;
		this.index = 0;
		this.direction = 1;
		this.obj = obj;
		this.setProps();
	}

	/// <summary>
	/// A missing entry makes the map lookup throw, so init is rerun to catch objects added to the
	/// scene later, and the lookup is retried once. If it fails again, props stays null and the
	/// next animate call tries again.
	/// </summary>
	public virtual void setProps() {
		try {
			this.props = AnimatorProperties.getInstance().map[this.obj];
			this.size = new Vector2(1/this.props["colCount"],1/this.props["rowCount"]);

		}catch (System.Exception   ) {
			AnimatorProperties.getInstance().init();
			try {
				this.props = AnimatorProperties.getInstance().map[this.obj];
				this.size = new Vector2(1/this.props["colCount"],1/this.props["rowCount"]);

			}catch (System.Exception   ) {
				return;
			}

		}
		this.setStaticProps();
	}

	/// <summary>
	/// Caching these values saves a dictionary lookup on every frame, but later edits to props are
	/// not seen until this method runs again.
	/// </summary>
	public virtual void setStaticProps() {
		this.propsFPS = this.props["fps"];
		this.propsColCount = this.props["colCount"];
		this.propsMaxCol = this.props["maxCol"];
		this.propsMode = this.props["mode"];
		this.propsRowCount = this.props["rowCount"];
		this.propsRowNum = this.props["rowNum"];
		this.propsScaleX = this.props["scaleX"];
		this.propsScaleY = this.props["scaleY"];
	}

	public virtual void registerCallback(object cb) {
		if (!(cb is ICallable)) {
			// An ICallable is kept as it is, a System.Action is wrapped, and the Boo runtime
			// coerces anything else.
			cb = cb is System.Action ? new ActionCallable((System.Action)cb) : RuntimeServices.Coerce(cb, typeof(ICallable));
		}
		this.callback = ((ICallable)cb);
	}

	public virtual void deregisterCallback() {
		this.callback = new EmptyCallable();
	}

	public virtual void animate() {
		this.animate(this.obj);
	}

	public virtual void animate(GameObject go) {
		float framesPerCell;
		if (this.paused) {
			return;
		}
		if (ReferenceEquals(this.props,null)) {
			this.setProps();
		}
		// deltaTime here holds the frame rate, not seconds. framesPerCell is the number of frames to
		// wait before moving to the next cell. At 60 fps with an fps setting of 12, that gives 5,
		// so the cell advances on every fifth call.
		this.deltaTime = 1 / Globals.getSmoothDeltaTime();
		framesPerCell = this.deltaTime / this.propsFPS;
		this.calls++;
		// The result is truncated to an int. When framesPerCell is 1 or less, calls is always 0 and the
		// cell advances on every frame.
		this.calls = (int)(this.calls % framesPerCell);
		if (this.calls == 0) {
			if (this.propsMode == 0) {
				// Wraps past the last column: with 8 columns, index 8 becomes 0.
				this.index = (int)(this.index % Mathf.Min(this.propsColCount, this.propsMaxCol));
			} else if (this.propsMode == 1) {
				// Ping-pong: the last column turns the direction back, the first turns it forward.
				if (this.index == this.propsColCount - 1) {
					this.direction = -1;
				}
				if (this.index == 0) {
					this.direction = 1;
				}
			} else if (this.propsMode == 2) {
				// Returns without drawing, so the last cell shown is maxCol - 1.
				if (this.index == this.propsMaxCol) {
					this.pause();
					if (!(null == this.callback)) {
						this.callback.Call(new object[0]);
					}
					return;
				}
			}
			if (this.index < this.propsColCount) {
				// V is measured from the bottom, so row 0 is the top row. With 8 rows, size.y is
				// 0.125 and row 0 starts at 0.875; with 8 columns, column 3 starts at 0.375.
				this.offset = new Vector2(this.index * this.size.x, 1 - this.size.y - this.propsRowNum * this.size.y);
				this.scale = new Vector2(this.size.x * this.propsScaleX, this.size.y * this.propsScaleY);
				Globals.setTextureStuff(go, "_MainTex", this.offset, this.scale);
				this.index += this.direction;
			}else {
				this.index = ((int)this.propsColCount);
			}
		}
	}

	public virtual void reset() {
		this.paused = true;
		this.index = 0;
		this.calls = 0;
		Globals.setTextureStuff(this.obj, "_MainTex", new Vector2(0, 1 - 1 / this.propsRowCount), new Vector2(this.size.x * this.propsScaleX, this.size.y * this.propsScaleY));
		// The callback is cleared before it is called, so a callback that registers a new one
		// keeps it.
		ICallable oldCallback = this.callback;
		this.deregisterCallback();
		if (!(null == oldCallback)) {
			oldCallback.Call(new object[0]);
		}
	}

	public virtual void pause() {
		this.paused = true;
	}

	public virtual void resume() {
		this.paused = false;
	}
}
