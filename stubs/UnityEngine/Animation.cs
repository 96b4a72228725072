// Stand-in for the Unity engine (UnityEngine): animation clips with lengths, wrap modes, events and
// linear curves of the local position of the animated object's children, and audio sources that play clips for their length. A clip that an object does not hold is
// missing art: a blank placeholder clip one second long.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationEvent
    {
        public string functionName = "";
        public float time;
        public string stringParameter = "";
        public float floatParameter;
        public int intParameter;
        public Object objectReferenceParameter;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Straight lines between its keys, held before the first and after the last.
    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public float Evaluate(float time)
        {
            int i = 1;
            while (i < keys.Length - 1 && time > keys[i].time) i++;
            Keyframe a = keys[i - 1], b = keys[i];
            // The line between the two keys is linear; Unity's curves interpolate with each key's
            // tangents instead, which Keyframe here does not hold.
            return a.value + (b.value - a.value) * Mathf.Clamp01((time - a.time) / (b.time - a.time));
        }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();
        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public void AddEvent(AnimationEvent e) { events.Add(e); events.Sort((a, b) => a.time.CompareTo(b.time)); }
        // Only Transform's "localPosition.x", ".y" and ".z" are animated here.
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { curves.Add((relativePath, propertyName, curve)); }
    }

    public class AnimationState
    {
        internal bool playing, fresh;
        internal readonly List<Transform> mixing = new List<Transform>();
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool enabled { get { return playing; } set { playing = value; } }
        public float length { get { return clip.length; } }
        public void AddMixingTransform(Transform mix) { mixing.Add(mix); }
        public void RemoveMixingTransform(Transform mix) { mixing.Remove(mix); }
    }

    // Time runs with deltaTime x speed; a clip that is not looped stops at its end (its start when
    // played backward). Play keeps the time that a stopped state was given.
    public class Animation : Behaviour, IEnumerable, ICopied
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        bool autoPlayed;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = states.Find(x => x.name == name);
                // A name with no state gets a new state with a blank one-second clip, so this
                // indexer never returns null; Unity's returns null for an unknown name.
                if (s == null) { s = new AnimationState { name = name, clip = new AnimationClip(name, 1f) }; states.Add(s); }
                return s;
            }
        }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(x => x.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
            if (this.clip == null) this.clip = clip;
        }

        public bool isPlaying { get { return states.Exists(s => s.playing); } }
        public bool IsPlaying(string name) { AnimationState s = states.Find(x => x.name == name); return s != null && s.playing; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            foreach (AnimationState o in states)
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.playing = false; o.time = 0; }
            if (!s.playing) s.fresh = true;
            s.playing = true;
            autoPlayed = true;
            // This is always true, even for a name with no clip; Unity returns false when the
            // animation cannot be played.
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = this[name]; s.playing = false; s.time = 0; }

        internal void Advance(float dt)
        {
            if (!autoPlayed) { autoPlayed = true; if (playAutomatically && clip != null) Play(); }
            foreach (AnimationState s in states.ToArray())
            {
                if (!s.playing) continue;
                float from = s.time;
                bool first = s.fresh;
                s.fresh = false;
                s.time += dt * s.speed;
                WrapMode wrap = s.wrapMode != WrapMode.Default ? s.wrapMode : (wrapMode != WrapMode.Default ? wrapMode : s.clip.wrapMode);
                float len = s.clip.length;
                Fire(s, from, Math.Min(s.time, len), first);
                Sample(s.clip, Math.Min(s.time, len));
                if (s.speed >= 0 && s.time >= len)
                {
                    if (wrap == WrapMode.Loop || wrap == WrapMode.PingPong)
                    {
                        s.time = len > 0 ? s.time % len : 0;
                        Fire(s, 0, s.time, true);
                    }
                    else if (wrap == WrapMode.ClampForever) s.time = len;
                    else { s.playing = false; s.time = 0; }
                }
                else if (s.speed < 0 && s.time <= 0)
                {
                    // Played backward, a clip ends at its start.
                    if (wrap == WrapMode.Loop || wrap == WrapMode.PingPong) s.time = len > 0 ? len + s.time % len : 0;
                    else { s.playing = wrap == WrapMode.ClampForever; s.time = 0; }
                }
            }
        }

        void Fire(AnimationState s, float from, float to, bool inclusive)
        {
            foreach (AnimationEvent e in s.clip.events.ToArray())
                if ((inclusive ? e.time >= from : e.time > from) && e.time <= to)
                {
                    // Only one argument is sent: the first parameter that is not at its default
                    // (object, then string, then int, else float). Unity instead passes the
                    // parameter that matches the receiving method's signature.
                    object arg = e.objectReferenceParameter != null ? (object)e.objectReferenceParameter
                        : (e.stringParameter != "" ? (object)e.stringParameter : (e.intParameter != 0 ? (object)e.intParameter : (object)e.floatParameter));
                    Player.Send(gameObject, e.functionName, new object[] { arg }, false);
                }
        }

        void Sample(AnimationClip c, float time)
        {
            foreach (var (path, property, curve) in c.curves)
            {
                Transform t = path == "" ? transform : transform.Find(path);
                Vector3 p = t.localPosition;
                float v = curve.Evaluate(time);
                if (property.EndsWith(".x")) p.x = v; else if (property.EndsWith(".y")) p.y = v; else p.z = v;
                t.localPosition = p;
            }
        }

        void ICopied.Copied(Component original, Dictionary<object, object> map)
        {
            Animation a = (Animation)original;
            clip = a.clip; playAutomatically = a.playAutomatically; wrapMode = a.wrapMode;
            SetEnabledRaw(a.enabled);
            foreach (AnimationState s in a.states)
                states.Add(new AnimationState { name = s.name, clip = s.clip, speed = s.speed, layer = s.layer, wrapMode = s.wrapMode });
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    // Plays a clip for its length (looped, until stopped); what was played is logged for the host.
    // Its volume stays between 0 and 1, as Unity's does.
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        float level = 1f;
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
        public float pitch = 1f;
        public bool loop;
        float until = float.MinValue;

        public bool isPlaying { get { return until > Time.time; } }
        public void Play()
        {
            if (clip == null) return;
            // The play time is the clip's length whatever pitch is set, while in Unity pitch
            // changes playback speed and so how long a clip plays.
            until = loop ? float.MaxValue : Time.time + clip.length;
            played.Add(clip.name);
        }
        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot == null) return;
            until = Math.Max(until, Time.time + oneShot.length);
            played.Add(oneShot.name);
        }
        public void Stop() { until = float.MinValue; }
    }
}
