// Stand-in for the Unity engine (not the engine): Animator and its controllers keep parameters and the current state; state time runs with Time.time × speed. Nothing is animated.
// A controller's states are its clips, by name (there are no controller assets); its first is the default state, which an
// Animator enters when it starts playing. Each frame (EngineHost) a playing state's behaviours get OnStateUpdate. Each Animator
// holds its own instances of its controller's state machine behaviours, as the engine makes them per Animator.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate = 60f;
        public bool isLooping, legacy;
    }

    public class RuntimeAnimatorController : Object
    {
        AnimationClip[] clipList = new AnimationClip[0];
        public virtual AnimationClip[] animationClips { get { return clipList; } set { clipList = value ?? new AnimationClip[0]; } }
        // The state machine behaviours of this controller's states (there are no controller assets here, so they are added by code).
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    public class AnimationClipPair
    {
        public AnimationClip originalClip;
        public AnimationClip overrideClip;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        Dictionary<AnimationClip, AnimationClip> overrides = new Dictionary<AnimationClip, AnimationClip>();
        int owner;   // a copy made by Instantiate gets its own table on its first write
        Dictionary<AnimationClip, AnimationClip> Own() { if (owner != GetInstanceID()) { overrides = new Dictionary<AnimationClip, AnimationClip>(overrides); owner = GetInstanceID(); } return overrides; }
        public RuntimeAnimatorController runtimeAnimatorController;
        AnimationClip[] Originals { get { return runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0]; } }
        public override AnimationClip[] animationClips
        {
            get { AnimationClip[] o = Originals, r = new AnimationClip[o.Length]; for (int i = 0; i < o.Length; i++) r[i] = this[o[i]]; return r; }
            set { }
        }
        public AnimationClipPair[] clips
        {
            get
            {
                AnimationClip[] o = Originals;
                AnimationClipPair[] r = new AnimationClipPair[o.Length];
                for (int i = 0; i < o.Length; i++) { AnimationClip v; overrides.TryGetValue(o[i], out v); r[i] = new AnimationClipPair { originalClip = o[i], overrideClip = v }; }
                return r;
            }
            set { Own().Clear(); if (value != null) foreach (AnimationClipPair p in value) if (p != null && p.originalClip != null) this[p.originalClip] = p.overrideClip; }
        }
        public AnimationClip this[AnimationClip original]
        {
            get { AnimationClip v; return original != null && overrides.TryGetValue(original, out v) && v != null ? v : original; }
            set { if (original == null) return; if (value == null) Own().Remove(original); else Own()[original] = value; }
        }
        public AnimationClip this[string name]
        {
            get { AnimationClip o = Array.Find(Originals, c => c != null && c.name == name); return o != null ? this[o] : null; }
            set { AnimationClip o = Array.Find(Originals, c => c != null && c.name == name); if (o != null) this[o] = value; }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }
        public int shortNameHash { get { return Animator.StringToHash(stateName); } }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + stateName); } }
        public int nameHash { get { return fullPathHash; } }
        public bool IsName(string name) { return stateName != null && (name == stateName || name == "Base Layer." + stateName); }
    }

    public struct AnimationInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        int owner;   // a copy made by Instantiate gets its own parameters on its first write
        void Set(string name, object v) { if (owner != GetInstanceID()) { parameters = new Dictionary<string, object>(parameters); owner = GetInstanceID(); } parameters[name] = v; }
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public bool applyRootMotion;
        string state;
        float enteredAt;
        public static int StringToHash(string name)
        {
            if (name == null) return 0;
            int h = 0; foreach (char c in name) h = h * 31 + c;
            return h;
        }
        AnimationClip StateClip()
        {
            if (state == null || runtimeAnimatorController == null) return null;
            AnimationClip[] all = runtimeAnimatorController.animationClips;
            AnimationClip c = Array.Find(all, x => x != null && x.name == state);
            if (c == null && runtimeAnimatorController is AnimatorOverrideController)
            {
                AnimatorOverrideController o = (AnimatorOverrideController)runtimeAnimatorController;
                c = o[state];
            }
            return c;
        }
        float StateLength { get { AnimationClip c = StateClip(); return c != null && c.length > 0f ? c.length : 1f; } }
        StateMachineBehaviour[] own;
        RuntimeAnimatorController ownFrom;
        int ownId;   // a copy made by Instantiate makes its own instances
        RuntimeAnimatorController Root
        {
            get
            {
                RuntimeAnimatorController r = runtimeAnimatorController;
                while (r is AnimatorOverrideController) r = ((AnimatorOverrideController)r).runtimeAnimatorController;
                return r;
            }
        }
        StateMachineBehaviour[] Behaviours
        {
            get
            {
                RuntimeAnimatorController r = Root;
                if (own == null || r != ownFrom || ownId != GetInstanceID())
                {
                    own = r != null ? r.behaviours.ConvertAll(b => Instantiate(b)).ToArray() : new StateMachineBehaviour[0];
                    ownFrom = r; ownId = GetInstanceID();
                }
                return own;
            }
        }
        public T GetBehaviour<T>() where T : StateMachineBehaviour { foreach (StateMachineBehaviour b in Behaviours) if (b is T) return (T)b; return null; }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { List<T> l = new List<T>(); foreach (StateMachineBehaviour b in Behaviours) if (b is T) l.Add((T)b); return l.ToArray(); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (state == null) return new AnimatorStateInfo();
            AnimationClip c = StateClip();
            return new AnimatorStateInfo { stateName = state, length = StateLength, loop = c != null && c.isLooping, normalizedTime = (Time.time - enteredAt) * speed / StateLength };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }
        public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
        {
            AnimationClip c = StateClip();
            return c == null ? new AnimationInfo[0] : new[] { new AnimationInfo { clip = c, weight = 1f } };
        }
        public AnimationInfo[] GetNextAnimationClipState(int layerIndex) { return new AnimationInfo[0]; }
        public void ForceStateNormalizedTime(float normalizedTime) { enteredAt = Time.time - normalizedTime * StateLength / (speed != 0f ? speed : 1f); }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (state != null) foreach (StateMachineBehaviour b in Behaviours) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
            state = stateName;
            ForceStateNormalizedTime(float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
            foreach (StateMachineBehaviour b in Behaviours) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName, -1, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer, 0f); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        // Steps the state machine behaviours by hand (the engine's manual update).
        public void Update(float deltaTime) { if (state != null) foreach (StateMachineBehaviour b in Behaviours) b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0); }
        public void Rebind() { state = null; }
        // The engine's animation update (EngineHost, each frame): enters the default state when no state plays, else steps it.
        internal void Animate()
        {
            if (state != null) { Update(Time.deltaTime); return; }
            AnimationClip[] clips = Root != null ? Root.animationClips : new AnimationClip[0];
            if (clips.Length > 0 && clips[0] != null) Play(clips[0].name);
        }

        T Param<T>(string name, T def) { object o; return name != null && parameters.TryGetValue(name, out o) && o is T ? (T)o : def; }
        public void SetBool(string name, bool v) { Set(name, v); }
        public bool GetBool(string name) { return Param(name, false); }
        public void SetInteger(string name, int v) { Set(name, v); }
        public int GetInteger(string name) { return Param(name, 0); }
        public void SetFloat(string name, float v) { Set(name, v); }
        public float GetFloat(string name) { return Param(name, 0f); }
        public void SetTrigger(string name) { Set(name, true); }
        public void ResetTrigger(string name) { Set(name, false); }
    }
}
