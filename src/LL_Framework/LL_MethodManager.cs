using System;
using System.Collections;
using PathologicalGames;
using Spine.Unity;
using UniRx;
using UnityEngine;

namespace LL_Framework
{
    /// <summary>
    /// Base of the game's behaviours: resource, timer, Spine and pool helpers.
    /// </summary>
    public class LL_MethodManager : MonoBehaviour
    {
        public Sprite LoadTex2D(string path)
        {
            return Resources.Load<Sprite>(path);
        }

        /// <summary>
        /// Fits the texture's size into maxW x maxH keeping its aspect; a 0 limit leaves that side
        /// free (it follows the other one). IsFill covers the box instead (every caller passes false).
        /// </summary>
        public Vector2 GetTex2D_Width_Height(Texture2D tex, float maxW, float maxH, bool IsFill = false)
        {
            float w = tex.width, h = tex.height;
            if (w <= 0 || h <= 0)
            {
                return new Vector2(maxW, maxH);
            }
            float sw = maxW / w, sh = maxH / h;
            float s = maxW <= 0 ? sh : maxH <= 0 ? sw : IsFill ? Mathf.Max(sw, sh) : Mathf.Min(sw, sh);
            return new Vector2(w * s, h * s);
        }

        /// <summary>
        /// Seconds left as "mm:ss", rounded up (600 -> "10:00"); format 0 is the only one callers use.
        /// </summary>
        public string Return_CountDown(float seconds, int format = 0)
        {
            int total = Mathf.Max(0, Mathf.CeilToInt(seconds));
            return string.Format("{0:00}:{1:00}", total / 60, total % 60);
        }

        public void DelayTime(float seconds, Action action)
        {
            StartCoroutine(Delay(seconds, action));
        }

        IEnumerator Delay(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        /// <summary>
        /// Calls the action every interval, the first time after one interval.
        /// </summary>
        public void InterVal(float seconds, Action action)
        {
            StartCoroutine(Repeat(seconds, action));
        }

        IEnumerator Repeat(float seconds, Action action)
        {
            while (true)
            {
                yield return new WaitForSeconds(seconds);
                action();
            }
        }

        /// <summary>
        /// Plays the animation on track 0 and calls done once when that entry completes.
        /// </summary>
        public void PlaySpineAddEvent(SkeletonGraphic anim, string animName, bool loop, Action done)
        {
            var entry = anim.AnimationState.SetAnimation(0, animName, loop);
            bool called = false;
            entry.Complete += e =>
            {
                if (called) return;
                called = true;
                if (done != null) done();
            };
        }

        /// <summary>
        /// Swaps the skeleton of go's SkeletonGraphic; a missing asset keeps the current one.
        /// </summary>
        public void ReplaceSpine(string path, GameObject go)
        {
            SkeletonDataAsset asset = Resources.Load<SkeletonDataAsset>(path);
            SkeletonGraphic graphic = go.GetComponent<SkeletonGraphic>();
            if (asset == null || graphic == null)
            {
                return;
            }
            graphic.skeletonDataAsset = asset;
            graphic.Initialize(true);
        }

        public void Produce_Pool(ref SpawnPool pool, string poolName, Transform parent)
        {
            if (pool != null)
            {
                return;
            }
            pool = PoolManager.Pools.Create(poolName);
            pool.group.parent = parent;
            pool.group.localScale = Vector3.one;
            pool.group.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Disposes the subscription when this component's object is destroyed.
        /// </summary>
        public void AddTo(IDisposable disposable)
        {
            disposable.AddTo(this);
        }

        public TimeSpan Differ_Time(DateTime a, DateTime b)
        {
            return a - b;
        }
    }
}
