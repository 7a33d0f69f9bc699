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
                bone = new Bone();
                _bones[boneName] = bone;
            }
            return bone;
        }
    }

    /// <summary>A bone; its world position is in skeleton space and does not move on its own.</summary>
    public class Bone {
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

    /// <summary>A rectangular image of Width x Height centred at (X, 0) from its bone.</summary>
    public class RegionAttachment : Attachment {
        public RegionAttachment(string name) : base(name) {
        }

        public float X { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        /// <summary>
        /// Writes the four corners in world space (bottom left, top left, top right, bottom right),
        /// each as x, y, starting at offset and stride floats apart.
        /// </summary>
        public void ComputeWorldVertices(Bone bone, float[] worldVertices, int offset, int stride = 2) {
            float cx = bone.WorldX + X, cy = bone.WorldY;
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

    /// <summary>One animation playing on one track of a skeleton animation (only named by the game).</summary>
    public class TrackEntry {
    }
}
