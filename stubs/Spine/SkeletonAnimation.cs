// Stand-in for the Spine Unity runtime (Spine.Unity): SkeletonAnimation, a renderer that draws nothing; every animation lasts one second.
using UnityEngine;

namespace Spine.Unity {
    /// <summary>A skeleton animation on a GameObject. It draws nothing and loads no skeleton data.</summary>
    public class SkeletonAnimation : MonoBehaviour {
        /// <summary>Seconds every animation lasts.</summary>
        private const float Duration = 1f;

        private readonly Skeleton _skeleton = new Skeleton();

        public Skeleton Skeleton {
            get { return _skeleton; }
        }

        /// <summary>
        /// Sets the track's animation, starting after delay seconds. Returns the seconds until it
        /// first completes (delay plus duration).
        /// </summary>
        public float setAnimation(string animationName, bool loop, int trackIndex = 0, float delay = 0f) {
            return delay + Duration;
        }
    }
}
