// Stand-in for the Spine runtime (Spine, Spine.Unity): animation tracks with timed Complete events, nothing drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class Animation
    {
        public string Name;
        public float Duration;
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float TrackTime;

        public event AnimationState.TrackEntryDelegate Complete;

        // Complete fires each time the track time passes a multiple of the length (once if not looping).
        internal void Advance(float dt)
        {
            float length = Animation.Duration;
            float before = TrackTime;
            TrackTime += dt;
            if (length <= 0 || (!Loop && before >= length))
                return;
            int passed = (int)(TrackTime / length) - (int)(before / length);
            if (!Loop && passed > 1)
                passed = 1;
            for (int i = 0; i < passed; i++)
            {
                if (Complete != null)
                    Complete(this);
            }
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        // A new entry replaces the one on its track; the old one fires no more.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry e = new TrackEntry
            {
                Animation = new Animation { Name = animationName, Duration = Spine.Unity.SkeletonGraphic.DefaultLength },
                Loop = loop
            };
            tracks[trackIndex] = e;
            return e;
        }

        internal void Update(float dt)
        {
            foreach (KeyValuePair<int, TrackEntry> t in new List<KeyValuePair<int, TrackEntry>>(tracks))
            {
                if (tracks.TryGetValue(t.Key, out TrackEntry now) && now == t.Value)
                    t.Value.Advance(dt);
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
    }

    public class SkeletonGraphic : Graphic
    {
        public static float DefaultLength = 1f;

        public SkeletonDataAsset skeletonDataAsset;
        public float timeScale = 1f;

        AnimationState state = new AnimationState();

        public AnimationState AnimationState
        {
            get { return state; }
        }

        // overwrite starts a fresh animation state, as loading a new skeleton does.
        public void Initialize(bool overwrite)
        {
            if (overwrite)
                state = new AnimationState();
        }

        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }
}
