// Stand-in for the Spine runtime (Spine, Spine.Unity): animation tracks with timed Complete events, nothing drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class TrackEntry
    {
        // Every animation lasts this long (before SkeletonGraphic.timeScale).
        const float Length = 1f;

        internal bool loop;
        float time;

        public event Action<TrackEntry> Complete;

        // Complete fires each time the track time passes a multiple of the length (once if not looping).
        internal void Advance(float dt)
        {
            float before = time;
            time += dt;
            if (!loop && before >= Length)
                return;
            int passed = (int)(time / Length) - (int)(before / Length);
            if (!loop && passed > 1)
                passed = 1;
            for (int i = 0; i < passed; i++)
            {
                if (Complete != null)
                    Complete(this);
            }
        }
    }

    // Every caller plays on track 0, so one track is kept.
    public class AnimationState
    {
        TrackEntry current;

        // A new entry replaces the current one; the old one fires no more.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = new TrackEntry { loop = loop };
            return current;
        }

        internal void Update(float dt)
        {
            if (current != null)
                current.Advance(dt);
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
        public float timeScale = 1f;
        public SkeletonDataAsset skeletonDataAsset;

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
