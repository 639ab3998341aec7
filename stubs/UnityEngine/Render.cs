// Stand-in for Unity: animation (clips with events), audio, sprites, materials and the camera.
// Nothing is drawn or heard; each keeps the state the scripts read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public float frameRate = 12f;
        public bool isLooping;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public class Animator : Behaviour
    {
        [field: SerializeField] public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed = 1f;
        AnimationClip current;
        float time;

        AnimationClip Current => current != null && runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Contains(current)
            ? current : current = runtimeAnimatorController?.animationClips.FirstOrDefault();

        /// <summary>Switches state; the state already playing keeps playing.</summary>
        public void Play(string stateName)
        {
            if (Current != null && Current.name == stateName) return;
            Play(stateName, 0, 0f);
        }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            var clip = runtimeAnimatorController?.animationClips.FirstOrDefault(c => c.name == stateName);
            if (clip == null) { Debug.Log("Animator.GotoState: State could not be found: " + stateName); return; }
            current = clip;
            time = normalizedTime * clip.length;
            fired = time - 1e-6f;
        }
        float fired;
        int enabledFrame = -1;

        /// <summary>Re-enabled, an Animator starts over in its default state, from the next frame on.</summary>
        void OnEnable() { current = null; time = 0; fired = -1e-6f; enabledFrame = Engine.frame; }

        /// <summary>
        /// The layer argument is ignored here; Unity reads the state of the layer it is given.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            var c = Current;
            return new AnimatorStateInfo { normalizedTime = c == null ? 0 : time / c.length };
        }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) =>
            Current == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = Current } };
        /// <summary>
        /// Always false in this stub, so no blend is ever reported; Unity returns true while a
        /// transition on that layer is running.
        /// </summary>
        public bool IsInTransition(int layer) => false;

        /// <summary>Moves the state on by dt × speed and fires the clip events passed on the way.</summary>
        internal void Advance(float dt)
        {
            var c = Current;
            if (c == null || enabledFrame == Engine.frame) return;
            float from = fired, to = time + dt * speed;
            time = to;
            if (to <= from) return;
            fired = to;
            foreach (var e in EventsBetween(c, from, to).ToList())
            {
                if (current != c || destroyed || !gameObject.activeInHierarchy) break;
                Fire(e);
            }
        }
        static IEnumerable<AnimationEvent> EventsBetween(AnimationClip c, float from, float to)
        {
            int first = c.isLooping ? (int)Math.Floor(from / c.length) : 0, last = c.isLooping ? (int)Math.Floor(to / c.length) : 0;
            for (int loop = first; loop <= last; loop++)
                foreach (var e in c.events.OrderBy(e => e.time))
                {
                    float t = loop * c.length + e.time;
                    if (t > from && t <= to) yield return e;
                }
        }
        void Fire(AnimationEvent e)
        {
            bool found = false;
            foreach (var m in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                var mi = Engine.Find(m.GetType(), e.functionName, 1);
                if (mi != null)
                {
                    Type p = mi.GetParameters()[0].ParameterType;
                    object arg = p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter : p == typeof(string) ? (object)e.stringParameter : null;
                    found |= Engine.Call(m, e.functionName, arg);
                }
                else found |= Engine.Call(m, e.functionName);
            }
            if (!found) Engine.Log(new MissingMethodException("AnimationEvent '" + e.functionName + "' has no receiver"));
        }
    }

    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float endsAt = -1;
        /// <summary>True until the clip's length has passed since Play.</summary>
        public bool isPlaying => clip != null && Time.realtimeSinceStartup < endsAt;
        public void Play() { endsAt = Time.realtimeSinceStartup + (clip?.length ?? 0); playCount++; }
        /// <summary>How often Play was called (what a listener would have heard).</summary>
        public int playCount;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0f;
    }

    public class Renderer : Component
    {
        [SerializeField] Material mat;
        public Material material { get => mat ??= new Material(); set => mat = value; }
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// Takes the first enabled Camera of any tag; Unity's Camera.main returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
        /// <summary>A 1920×1080 screen around the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / 1080f;
            return new Vector3(transform.position.x + (p.x - 960) * unit, transform.position.y + (p.y - 540) * unit, p.z);
        }
    }

    public class RenderTexture : Object { }

    public static class Graphics
    {
        /// <summary>The material of the last blit, null for a plain copy.</summary>
        public static Material lastBlitMaterial { get; private set; }
        /// <summary>
        /// Nothing is copied into dest here and only the material is recorded; Unity's Blit renders
        /// source into dest, in the overload below through the material's shader.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest) => lastBlitMaterial = null;
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) => lastBlitMaterial = mat;
    }

    public static class Gizmos
    {
        /// <summary>
        /// Empty body; Unity draws the wire sphere in the Scene view while gizmos are shown.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
