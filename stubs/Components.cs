// Stand-in for the Unity engine (UnityEngine): behaviours, coroutines and the plain components
// (animator, particles, audio, sprites); each keeps its values so they can be read back.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only stores the flag and sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Cloned() => awoken = started = false;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            if (!EngineHost.CanStartRoutine(this)) return null;
            var method = EngineHost.FindMethod(GetType(), methodName);
            if (method == null || method.GetParameters().Length != 0 || method.ReturnType != typeof(IEnumerator))
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            return EngineHost.StartRoutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) => EngineHost.StopRoutines(this, methodName);
    }

    // A running coroutine; the host keeps it and resumes it when what it waits for is due.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string methodName;
        internal bool dead, atEndOfFrame;
        internal int dueFrame;
        internal double dueTime;

        internal Coroutine() { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        List<string> triggers = new List<string>();

        public IReadOnlyDictionary<string, int> Integers => integers;
        public IReadOnlyList<string> Triggers => triggers;

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
        /// <summary>
        /// Each call is appended, duplicates included, and nothing ever consumes it; in Unity a
        /// trigger is one flag that stays set until a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);

        internal override void Cloned()
        {
            integers = new Dictionary<string, int>(integers);
            triggers = new List<string>(triggers);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool enableEmission { get; set; } = true;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play only sets the flag, so isPlaying stays true until Stop, unlike Unity, where it
        /// turns false once a clip that does not loop has finished.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Texture : Object
    {
        protected Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { }
    }

    public class Sprite : Object
    {
        // Stand-in constructor: the art is absent, so a sprite is a blank texture of a given size.
        public Sprite(Texture2D texture) => this.texture = texture;

        public Texture2D texture { get; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
    }
}
