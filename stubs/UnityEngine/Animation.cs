// Stand-in for UnityEngine's Animator and legacy Animation: they keep parameters, triggers and played states for read-back; no animation is evaluated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> pendingTriggers = new HashSet<string>();
        readonly List<string> triggersSet = new List<string>();
        public float speed = 1f;

        // Host read-back: every parameter value set, every trigger ever set (in order), triggers not yet reset, the last state played.
        public IReadOnlyDictionary<string, object> Parameters => parameters;
        public IReadOnlyList<string> TriggersSet => triggersSet;
        public string LastPlayedState { get; private set; }

        public void SetTrigger(string name) { pendingTriggers.Add(name); triggersSet.Add(name); }
        public void ResetTrigger(string name) { pendingTriggers.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) { parameters[name] = value; }
        /// <summary>
        /// The layer and normalizedTime arguments are ignored; only the state name is kept.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { LastPlayedState = stateName; }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public bool enabled;
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public bool isPlaying { get; private set; }

        // A state is made on first use, taking the default clip when the names match.
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out var s))
                    states[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null };
                return s;
            }
        }

        public bool Play() => clip != null && Play(clip.name);
        public bool Play(string animation)
        {
            foreach (var s in states.Values) s.enabled = false;
            var st = this[animation];
            st.enabled = true;
            st.time = 0f;
            isPlaying = true;
            // Returns true even when the state has no clip; Unity's Animation.Play returns false
            // when there is no clip to play.
            return true;
        }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0f; } isPlaying = false; }
    }
}
