// Stand-in for the Unity engine (not Unity): built-in components and assets. Nothing is drawn or
// heard: renderers, text, animators, audio and particles keep the values set on them and record
// what was played; assets are blank placeholders named after their path.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Bounds are a fixed unit box at the origin here; Unity derives them from the sprite's rect
    /// and pixels per unit.
    /// </summary>
    public class Sprite : Object { public Texture2D texture; public Rect rect; public Bounds bounds { get { return new Bounds(Vector3.zero, Vector3.one); } } }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text = ""; }
    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public partial class Material : Object { public Texture mainTexture; public Color color = Color.white; }
    public class RuntimeAnimatorController : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>
        /// Bounds come from the transform's position and scale here, not from the drawn mesh or
        /// sprite that Unity measures.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }

    public class Animator : Behaviour
    {
        /// What the game asked of it, in order ("trigger:x", "bool:x=true", "play:x"), for a test to read.
        public readonly List<string> calls = new List<string>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetTrigger(string name) { calls.Add("trigger:" + name); }
        public void ResetTrigger(string name) { calls.Add("reset:" + name); }
        public void SetBool(string name, bool v) { values[name] = v; calls.Add("bool:" + name + "=" + v); }
        public bool GetBool(string name) { object v; return values.TryGetValue(name, out v) && (bool)v; }
        public void SetFloat(string name, float v) { values[name] = v; calls.Add("float:" + name + "=" + v); }
        public void SetInteger(string name, int v) { values[name] = v; calls.Add("int:" + name + "=" + v); }
        public void Play(string state) { calls.Add("play:" + state); }
        /// <summary>
        /// Layer and time are ignored here; Unity starts the state at that normalized time on that
        /// layer.
        /// </summary>
        public void Play(string state, int layer, float time) { Play(state); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, loop, mute;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public int timesPlayed;
        public void Play() { isPlaying = true; timesPlayed++; }
        public void PlayOneShot(AudioClip c) { timesPlayed++; }
        public void PlayOneShot(AudioClip c, float volumeScale) { timesPlayed++; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true, loop = true;
        /// <summary>
        /// A system is alive only until it is stopped here; in Unity a stopped system stays alive
        /// until its particles die out.
        /// </summary>
        public bool IsAlive(bool withChildren) { return isPlaying; }
        public bool IsAlive() { return isPlaying; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { Stop(); }
        /// <summary>
        /// Does nothing here, where Unity advances the particles by t seconds.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public bool orthographic = true;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Color backgroundColor;

        /// The camera tagged MainCamera; the stand-in makes one when the scene has none.
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                if (go == null)
                {
                    go = new GameObject("Main Camera");
                    go.tag = "MainCamera";
                }
                return go.GetComponent<Camera>() ?? go.AddComponent<Camera>();
            }
        }
        /// Screen and world are one to one in the stand-in.
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x, p.y, p.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x, p.y, p.z); }
    }

    public class Canvas : Behaviour { }
}
