// Part of a plain stand-in of Unity's engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetBool(string name, bool v) => bools[name] = v;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        /// <summary>
        /// In this stub a trigger is a bool that stays true until ResetTrigger; in Unity a
        /// transition that uses the trigger consumes it.
        /// </summary>
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;
        public void SetFloat(string name, float v) => floats[name] = v;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInteger(string name, int v) => ints[name] = v;
        public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name;
        public float length, speed = 1f;
        public AnimationClip clip;
        internal float Duration => speed == 0f ? float.PositiveInfinity : length / Math.Abs(speed);
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        List<AnimationState> queue = new List<AnimationState>();
        AnimationState cur;
        float start;

        public void AddClip(AnimationClip c, string name) =>
            states[name] = new AnimationState { name = name, clip = c, length = c.length };
        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name) && clip != null && clip.name == name) AddClip(clip, name);
                return states.TryGetValue(name, out var s) ? s : null;
            }
        }

        void Advance()
        {
            while (cur != null && queue.Count > 0 && start + cur.Duration <= Time.time)
            {
                start += cur.Duration;
                cur = queue[0];
                queue.RemoveAt(0);
            }
        }
        bool Running => cur != null && start + cur.Duration > Time.time;

        public bool Play(string name)
        {
            var s = this[name];
            if (s == null) return false;
            cur = s;
            start = Time.time;
            return true;
        }
        /// <summary>
        /// This stub ignores fadeLength and starts the state at once, whereas Unity blends it in
        /// over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength = 0.3f) => Play(name);
        public void CrossFadeQueued(string name, float fadeLength = 0.3f)
        {
            Advance();
            var s = this[name];
            if (s == null) return;
            if (Running) queue.Add(s);
            else Play(name);
        }
        public bool IsPlaying(string name) { Advance(); return Running && cur.name == name; }
        public bool isPlaying { get { Advance(); return Running; } }
        public void Stop() { cur = null; queue.Clear(); }
    }
}
