// Stand-in for the Spine runtime (Spine): skeleton, bones, slots, attachments, events and track entries, without skeleton data.
using System.Collections.Generic;

namespace Spine {
    /// <summary>
    /// The bones of one skeleton instance. The stand-in loads no skeleton data, so every bone asked
    /// for exists: it is made at the origin the first time it is found.
    /// </summary>
    public class Skeleton {
        private readonly Dictionary<string, Bone> _bones = new Dictionary<string, Bone>();

        public Bone FindBone(string boneName) {
            if (boneName == null) {
                return null;
            }
            Bone bone;
            if (!_bones.TryGetValue(boneName, out bone)) {
                bone = new Bone(boneName);
                _bones[boneName] = bone;
            }
            return bone;
        }
    }

    /// <summary>A bone; its world position is in skeleton space and does not move on its own.</summary>
    public class Bone {
        public Bone(string name) {
            Name = name;
        }

        public string Name { get; private set; }
        public float WorldX { get; set; }
        public float WorldY { get; set; }
    }

    /// <summary>A slot on a bone, showing one attachment or none.</summary>
    public class Slot {
        public Slot(Bone bone) {
            Bone = bone;
        }

        public Bone Bone { get; private set; }
        public Attachment Attachment { get; set; }
    }

    /// <summary>Something a slot shows.</summary>
    public abstract class Attachment {
        protected Attachment(string name) {
            Name = name;
        }

        public string Name { get; private set; }

        public override string ToString() {
            return Name;
        }
    }

    /// <summary>A rectangular image of Width x Height centred at (X, Y) from its bone.</summary>
    public class RegionAttachment : Attachment {
        public RegionAttachment(string name) : base(name) {
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        /// <summary>
        /// Writes the four corners in world space (bottom left, top left, top right, bottom right),
        /// each as x, y, starting at offset and stride floats apart.
        /// </summary>
        public void ComputeWorldVertices(Bone bone, float[] worldVertices, int offset, int stride = 2) {
            float cx = bone.WorldX + X, cy = bone.WorldY + Y;
            float hw = Width / 2, hh = Height / 2;
            float[] corners = { cx - hw, cy - hh, cx - hw, cy + hh, cx + hw, cy + hh, cx + hw, cy - hh };
            for (int i = 0; i < 4; i++) {
                worldVertices[offset + i * stride] = corners[i * 2];
                worldVertices[offset + i * stride + 1] = corners[i * 2 + 1];
            }
        }
    }

    /// <summary>A keyed event fired by an animation; the stand-in's animations carry none.</summary>
    public class Event {
    }

    /// <summary>One animation playing on one track of a skeleton animation.</summary>
    public class TrackEntry {
        internal TrackEntry(int trackIndex, string animationName, bool loop, float delay, float animationEnd) {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
            Delay = delay;
            AnimationEnd = animationEnd;
        }

        public int TrackIndex { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }
        /// <summary>Seconds to wait before the animation starts.</summary>
        public float Delay { get; private set; }
        /// <summary>The animation's duration in seconds.</summary>
        public float AnimationEnd { get; private set; }
        /// <summary>Seconds played since the delay ran out.</summary>
        public float TrackTime { get; internal set; }
        /// <summary>True once the animation has played to its end at least once.</summary>
        public bool IsComplete {
            get { return completions > 0; }
        }

        internal float elapsed;
        internal int completions;

        public override string ToString() {
            return AnimationName;
        }
    }
}
