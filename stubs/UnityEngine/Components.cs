// Stand-in for the Unity engine (UnityEngine): assets (Sprite, Texture2D, Material, Mesh, AudioClip) and built-in components
// (Canvas, CanvasGroup, Camera, AudioSource, Animator, ParticleSystem), as state without drawing or sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public void SetVector(string name, Vector4 value)
        {
            vectors[name] = value;
        }

        public Vector4 GetVector(string name)
        {
            return vectors.TryGetValue(name, out Vector4 v) ? v : Vector4.zero;
        }
    }

    public class Mesh : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    // Screen and world coordinates are the same here.
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    // Keeps its bools; like a clip's events, AddClipEvent entries send a message some seconds after
    // their bool turns true. Turning inactive resets the parameters, as Unity does.
    public class Animator : Behaviour
    {
        class ClipEvent
        {
            public string boolName, method;
            public float seconds;
        }

        class Pending
        {
            public ClipEvent clip;
            public float left;
        }

        [SerializeField] List<ClipEvent> clipEvents = new List<ClipEvent>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<Pending> pending = new List<Pending>();

        public void AddClipEvent(string boolName, float seconds, string method)
        {
            clipEvents.Add(new ClipEvent { boolName = boolName, seconds = seconds, method = method });
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool v) && v;
        }

        // An inactive animator ignores its parameters.
        public void SetBool(string name, bool value)
        {
            if (!isActiveAndEnabled || GetBool(name) == value)
                return;
            bools[name] = value;
            if (!value)
            {
                pending.RemoveAll(p => p.clip.boolName == name);
                return;
            }
            foreach (ClipEvent e in clipEvents)
            {
                if (e.boolName == name)
                    pending.Add(new Pending { clip = e, left = e.seconds });
            }
        }

        internal override void Frame(float dt)
        {
            foreach (Pending p in pending.ToArray())
            {
                p.left -= dt;
                if (p.left <= 1e-5f && pending.Remove(p))
                    gameObject.SendMessage(p.clip.method);
            }
        }

        internal override void LiveChanged(bool on)
        {
            if (on)
                return;
            bools.Clear();
            pending.Clear();
        }
    }

    // Play/Stop/isPlaying; a played system stops after `duration` and then sends
    // OnParticleSystemStopped to its object. It plays when it becomes active (play on awake).
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        float elapsed;
        bool playing, stopped;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                p.playing = true;
                p.stopped = false;
                p.elapsed = 0;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (p.playing)
                    p.stopped = true;
                p.playing = false;
            }
        }

        internal override void Frame(float dt)
        {
            if (playing)
            {
                elapsed += dt;
                // Looping is not modelled, so every played system stops once duration has passed.
                // In Unity, a looping system keeps playing until it is stopped.
                if (elapsed >= duration - 1e-5f)
                {
                    playing = false;
                    stopped = true;
                }
            }
            if (stopped)
            {
                stopped = false;
                // Sent on every stop here. Unity sends OnParticleSystemStopped only when the
                // system's stop action is set to Callback, and only after its last particle has
                // died.
                gameObject.SendMessage("OnParticleSystemStopped", SendMessageOptions.DontRequireReceiver);
            }
        }

        internal override void LiveChanged(bool on)
        {
            playing = on;
            stopped = false;
            elapsed = 0;
        }
    }
}
