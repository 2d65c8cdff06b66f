// Stand-in for the Spine runtime (spine-csharp AnimationState / Event / TrackEntry and spine-unity SkeletonAnimation),
// not the runtime: no skeleton is posed or drawn. Animations are queued per track; as a track's time passes in
// SkeletonAnimation.Update, the animation's events are raised (Event) and queued entries take over after their delay
// (End for the entry they replace, Start for the new one). Durations and events come from the Spine JSON export set in
// skeletonJSON ("animations" -> name -> timelines with "time" keys and an "events" list); without it an animation
// lasts 0 seconds and has no events.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Spine
{
    public class Event
    {
        public readonly string Name;
        public readonly float Time;
        public int Int;
        public float Float;
        public string String;
        public Event(string name, float time) { Name = name; Time = time; }
        public override string ToString() { return Name; }
    }

    public class TrackEntry
    {
        internal TrackEntry next;
        internal float delay, lastTime;
        internal List<Event> events;
        public string Animation { get; internal set; }
        public bool Loop { get; internal set; }
        public float Time { get; internal set; }
        /// <summary>The animation's duration.</summary>
        public float EndTime { get; internal set; }
        public override string ToString() { return Animation; }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public event StartEndDelegate Start, End;
        public event EventDelegate Event;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly Dictionary<string, float> durations;
        readonly Dictionary<string, List<Event>> animationEvents;

        public AnimationState(Dictionary<string, float> durations, Dictionary<string, List<Event>> events)
        {
            this.durations = durations;
            animationEvents = events;
        }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        TrackEntry NewEntry(string name, bool loop)
        {
            float d;
            List<Event> ev;
            durations.TryGetValue(name, out d);
            animationEvents.TryGetValue(name, out ev);
            return new TrackEntry { Animation = name, Loop = loop, EndTime = d, events = ev ?? new List<Event>() };
        }

        void SetCurrent(int index, TrackEntry entry)
        {
            while (tracks.Count <= index) tracks.Add(null);
            if (tracks[index] != null && End != null) End(this, index);
            tracks[index] = entry;
            if (Start != null) Start(this, index);
        }

        /// <summary>Plays name on the track now, dropping what was queued there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry e = NewEntry(animationName, loop);
            SetCurrent(trackIndex, e);
            return e;
        }

        /// <summary>
        /// Queues name on the track. delay &gt; 0: seconds after the previous entry starts (or, on an empty track, from now);
        /// delay &lt;= 0: added to the previous entry's duration, so it follows it.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry e = NewEntry(animationName, loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                e.delay = Math.Max(0, delay);
                SetCurrent(trackIndex, e);
                return e;
            }
            while (last.next != null) last = last.next;
            last.next = e;
            e.delay = delay <= 0 ? delay + last.EndTime : delay;
            return e;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry cur = tracks[i];
                if (cur == null) continue;
                float d = delta;
                if (cur.delay > 0)
                {
                    cur.delay -= d;
                    if (cur.delay > 0) continue;
                    d = -cur.delay;
                    cur.delay = 0;
                }
                cur.lastTime = cur.Time;
                cur.Time += d;
                RaiseEvents(i, cur);
                TrackEntry next = cur.next;
                if (next != null && cur.Time >= next.delay)
                {
                    float over = cur.Time - next.delay;
                    next.delay = 0;
                    SetCurrent(i, next);
                    next.Time = over;
                }
            }
        }

        void RaiseEvents(int track, TrackEntry e)
        {
            if (Event == null || e.events.Count == 0) return;
            float dur = e.EndTime, from = e.lastTime, to = e.Time;
            if (!e.Loop || dur <= 0)
            {
                foreach (Event ev in e.events) if (ev.Time > from && ev.Time <= to || from == 0 && ev.Time == 0 && to > 0) Event(this, track, ev);
                return;
            }
            for (float start = MathF.Floor(from / dur) * dur; start < to; start += dur)
                foreach (Event ev in e.events)
                {
                    float t = start + ev.Time;
                    if ((t > from || from == 0 && t == 0) && t <= to) Event(this, track, ev);
                }
        }
    }
}

public class SkeletonAnimation : MonoBehaviour
{
    /// <summary>The skeleton's Spine JSON export (spine-unity reads it through a SkeletonDataAsset).</summary>
    public TextAsset skeletonJSON;
    public float timeScale = 1f;
    Spine.AnimationState animationState;

    public Spine.AnimationState state
    {
        get
        {
            if (animationState == null)
            {
                Dictionary<string, float> durations = new Dictionary<string, float>();
                Dictionary<string, List<Spine.Event>> events = new Dictionary<string, List<Spine.Event>>();
                if (skeletonJSON != null) Read(skeletonJSON.text, durations, events);
                animationState = new Spine.AnimationState(durations, events);
            }
            return animationState;
        }
    }

    void Update()
    {
        state.Update(Time.deltaTime * timeScale);
    }

    static void Read(string json, Dictionary<string, float> durations, Dictionary<string, List<Spine.Event>> events)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            JsonElement root = doc.RootElement, anims, defs;
            bool hasDefs = root.TryGetProperty("events", out defs) && defs.ValueKind == JsonValueKind.Object;
            if (!root.TryGetProperty("animations", out anims)) return;
            foreach (JsonProperty a in anims.EnumerateObject())
            {
                durations[a.Name] = MaxTime(a.Value);
                List<Spine.Event> list = new List<Spine.Event>();
                JsonElement keys;
                if (a.Value.TryGetProperty("events", out keys) && keys.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement k in keys.EnumerateArray())
                    {
                        string name = k.GetProperty("name").GetString();
                        JsonElement def = default(JsonElement);
                        if (hasDefs) defs.TryGetProperty(name, out def);
                        Spine.Event e = new Spine.Event(name, (float)Number(k, "time", def, 0));
                        e.Int = (int)Number(k, "int", def, 0);
                        e.Float = (float)Number(k, "float", def, 0);
                        JsonElement s;
                        if (k.TryGetProperty("string", out s) || def.ValueKind == JsonValueKind.Object && def.TryGetProperty("string", out s)) e.String = s.GetString();
                        list.Add(e);
                    }
                list.Sort((x, y) => x.Time.CompareTo(y.Time));
                events[a.Name] = list;
            }
        }
    }

    static double Number(JsonElement key, string name, JsonElement def, double fallback)
    {
        JsonElement v;
        if (key.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.Number) return v.GetDouble();
        if (def.ValueKind == JsonValueKind.Object && def.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.Number) return v.GetDouble();
        return fallback;
    }

    /// <summary>The largest "time" key anywhere under e: the animation's duration.</summary>
    static float MaxTime(JsonElement e)
    {
        float max = 0;
        if (e.ValueKind == JsonValueKind.Object)
            foreach (JsonProperty p in e.EnumerateObject())
                max = Math.Max(max, p.Name == "time" && p.Value.ValueKind == JsonValueKind.Number ? (float)p.Value.GetDouble() : MaxTime(p.Value));
        else if (e.ValueKind == JsonValueKind.Array)
            foreach (JsonElement i in e.EnumerateArray()) max = Math.Max(max, MaxTime(i));
        return max;
    }
}
