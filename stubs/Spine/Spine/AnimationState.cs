// Stand-in for Spine's AnimationState: tracks of animations advanced by Update; an animation completes after its
// duration (and again each loop), then the next queued one starts, with the Start, Complete and End events.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Start, Interrupt, End, Dispose, Complete;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(AnimationStateData data) { Data = data; }
        public AnimationStateData Data { get; }
        public float TimeScale { get; set; } = 1f;
        /// <summary>
        /// Builds a new copy on each read, so changing it does not change the state, unlike Spine,
        /// which returns its own track list.
        /// </summary>
        public ExposedList<TrackEntry> Tracks { get { var l = new ExposedList<TrackEntry>(); foreach (TrackEntry t in tracks) l.Add(t); return l; } }

        /// <summary>
        /// A listener's exception is logged and swallowed here, so later listeners still run; in
        /// the Spine runtime it reaches the caller.
        /// </summary>
        static void Guard(Action a) { try { a(); } catch (Exception e) { UnityEngine.Debug.LogException(e); } }

        void StartEntry(TrackEntry entry)
        {
            Guard(entry.OnStart);
            Guard(() => Start?.Invoke(entry));
        }
        void EndEntry(TrackEntry entry, bool interrupted)
        {
            if (interrupted) { Guard(entry.OnInterrupt); Guard(() => Interrupt?.Invoke(entry)); }
            Guard(entry.OnEnd);
            Guard(() => End?.Invoke(entry));
            Guard(entry.OnDispose);
            Guard(() => Dispose?.Invoke(entry));
        }

        /// <summary>
        /// MixDuration is stored but nothing reads it, so a replaced entry ends at once with no
        /// crossfade, unlike Spine, which mixes from it.
        /// </summary>
        TrackEntry NewEntry(int trackIndex, Animation animation, bool loop)
            => new TrackEntry
            {
                TrackIndex = trackIndex, Animation = animation, Loop = loop, AnimationEnd = animation.Duration,
                MixDuration = Data?.DefaultMix ?? 0f
            };

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
            => SetAnimation(trackIndex, Data.SkeletonData.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName), loop);
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry current = tracks[trackIndex];
            TrackEntry entry = NewEntry(trackIndex, animation, loop);
            tracks[trackIndex] = entry;
            if (current != null) EndEntry(current, true);
            StartEntry(entry);
            return entry;
        }

        public void ClearTracks() { for (int i = 0; i < tracks.Count; i++) ClearTrack(i); tracks.Clear(); }
        public void ClearTrack(int trackIndex)
        {
            if (trackIndex >= tracks.Count || tracks[trackIndex] == null) return;
            TrackEntry entry = tracks[trackIndex];
            tracks[trackIndex] = null;
            EndEntry(entry, false);
        }

        /// <summary>Advances every track by the time given.</summary>
        public void Update(float delta)
        {
            // Only completion and start or end events come from this loop; keyed animation events
            // are never raised, unlike Spine, which fires them as their times pass.
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                entry.TrackTime += delta * entry.TimeScale;
                float length = entry.AnimationEnd - entry.AnimationStart;
                int loops = length <= 0f ? 1 : (int)(entry.TrackTime / length);
                while (entry.completedLoops < loops && (entry.Loop || entry.completedLoops == 0))
                {
                    entry.completedLoops++;
                    Guard(entry.OnComplete);
                    Guard(() => Complete?.Invoke(entry));
                    if (tracks[i] != entry) break;
                }
                if (tracks[i] != entry) continue;
                TrackEntry next = entry.Next;
                if (next != null && entry.TrackTime >= next.Delay)
                {
                    float over = entry.TrackTime - next.Delay;
                    tracks[i] = next;
                    EndEntry(entry, true);
                    StartEntry(next);
                    next.TrackTime = over;
                }
            }
        }
    }
}
