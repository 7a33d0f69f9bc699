// Stand-in for the Spine Unity runtime (Spine.Unity): SkeletonAnimation, a renderer reduced to its current animations and their clocks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity {
    /// <summary>
    /// A skeleton animation on a GameObject. It draws nothing: each track keeps its animation name,
    /// loop flag and play time, and reports Complete when the animation's duration has been played
    /// (again after each loop). Durations come from <see cref="animationDurations"/>, else
    /// <see cref="defaultDuration"/>.
    /// </summary>
    public class SkeletonAnimation : MonoBehaviour {
        /// <summary>Seconds an animation lasts when animationDurations has no entry for it.</summary>
        public static float defaultDuration = 1f;
        /// <summary>Seconds each animation lasts, by animation name.</summary>
        public static readonly Dictionary<string, float> animationDurations = new Dictionary<string, float>();

        private readonly SortedDictionary<int, TrackEntry> _tracks = new SortedDictionary<int, TrackEntry>();
        private readonly Skeleton _skeleton = new Skeleton();

        /// <summary>Speed of every track's clock (1 = real speed).</summary>
        public float timeScale = 1f;

        /// <summary>Raised when an animation reaches its end (each time round for a looping one).</summary>
        public event Action<TrackEntry> Complete;

        public Skeleton Skeleton {
            get { return _skeleton; }
        }

        /// <summary>The animation on track 0, or null.</summary>
        public string AnimationName {
            get { return _tracks.TryGetValue(0, out TrackEntry e) ? e.AnimationName : null; }
        }

        /// <summary>Whether the animation on track 0 loops.</summary>
        public bool loop {
            get { return _tracks.TryGetValue(0, out TrackEntry e) && e.Loop; }
        }

        /// <summary>Seconds the named animation lasts.</summary>
        public static float GetDuration(string animationName) {
            float d;
            return animationName != null && animationDurations.TryGetValue(animationName, out d) ? d : defaultDuration;
        }

        /// <summary>
        /// Replaces the track's animation, starting after delay seconds. Returns the seconds until it
        /// first completes (delay plus duration).
        /// </summary>
        public float setAnimation(string animationName, bool loop, int trackIndex = 0, float delay = 0f) {
            var entry = new TrackEntry(trackIndex, animationName, loop, delay, GetDuration(animationName));
            _tracks[trackIndex] = entry;
            return delay + entry.AnimationEnd;
        }

        private void Update() {
            float dt = Time.deltaTime * timeScale;
            if (_tracks.Count == 0 || dt <= 0) {
                return;
            }
            var completed = new List<TrackEntry>();
            foreach (TrackEntry e in _tracks.Values) {
                if (e.IsComplete && !e.Loop) {
                    continue;
                }
                e.elapsed += dt;
                float time = e.elapsed - e.Delay;
                if (time < 0) {
                    continue;
                }
                e.TrackTime = time;
                int ends = e.AnimationEnd <= 0 ? 1 : (int)(time / e.AnimationEnd);
                if (!e.Loop) {
                    ends = Math.Min(ends, 1);
                }
                for (; e.completions < ends; e.completions++) {
                    completed.Add(e);
                }
            }
            foreach (TrackEntry e in completed) {
                Complete?.Invoke(e);
            }
        }
    }
}
