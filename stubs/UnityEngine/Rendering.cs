// Stand-in for the Unity engine's rendering, sound, particles and animation: they hold their values and draw or play nothing; a camera keeps its projection math.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material _Material;
		public bool enabled { get; set; } = true;
		public Material material { get { return _Material ?? (_Material = new Material((Shader)null)); } set { _Material = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { material = value.FirstOrDefault(); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; }
		/// <summary>A unit cube scaled by the transform, as the plainest mesh.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class LineRenderer : Renderer { public void SetPosition(int index, Vector3 position) { } public void SetVertexCount(int count) { } }
	public class TrailRenderer : Renderer { public float time { get; set; } }
	public class MeshFilter : Component { public Mesh mesh { get; set; } public Mesh sharedMesh { get; set; } }
	public class Mesh : Object { public Bounds bounds { get; set; } }

	public class Shader : Object
	{
		public bool isSupported { get { return true; } }
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> _Properties = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; foreach (var p in source._Properties) _Properties[p.Key] = p.Value; }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetFloat(string name, float value) { _Properties[name] = value; }
		public float GetFloat(string name) { return _Properties.TryGetValue(name, out var v) && v is float f ? f : 0f; }
		public void SetColor(string name, Color value) { _Properties[name] = value; }
		public Color GetColor(string name) { return _Properties.TryGetValue(name, out var v) && v is Color c ? c : Color.white; }
		public void SetTexture(string name, Texture value) { _Properties[name] = value; }
		public Texture GetTexture(string name) { return _Properties.TryGetValue(name, out var v) ? v as Texture : null; }
		public void SetVector(string name, Vector4 value) { _Properties[name] = value; }
		public void SetTextureOffset(string name, Vector2 offset) { _Properties[name + "_Offset"] = offset; }
		public bool HasProperty(string name) { return _Properties.ContainsKey(name); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		private readonly Color[] _Pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; _Pixels = new Color[Math.Max(0, width * height)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) _Pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) { return _Pixels[y * width + x]; }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture GetTemporary(int width, int height, int depth = 0) { return new RenderTexture(width, height, depth); }
		public static void ReleaseTemporary(RenderTexture texture) { }
		public bool Create() { return true; }
		public void Release() { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
	}

	public class Camera : Behaviour
	{
		private static readonly List<Camera> _Cameras = new List<Camera>();
		public Camera() { _Cameras.Add(this); }

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main { get { return _Cameras.FirstOrDefault(c => c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")); } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return _Cameras.Where(c => c != null && c.isActiveAndEnabled).ToArray(); } }

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; }
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		private float HalfHeightAt(float distance) { return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		/// <summary>Viewport (0..1, 0..1, distance in front of the camera) to world.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float halfH = HalfHeightAt(v.z), halfW = halfH * aspect;
			Vector3 local = new Vector3((v.x * 2f - 1f) * halfW, (v.y * 2f - 1f) * halfH, v.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float halfH = HalfHeightAt(local.z), halfW = halfH * aspect;
			if (halfH == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z)); }
		public Vector3 WorldToScreenPoint(Vector3 w) { Vector3 v = WorldToViewportPoint(w); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }

		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
			return new Ray(near, far - near);
		}

		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
		public void Render() { }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Light : Behaviour { public Color color { get; set; } public float intensity { get; set; } }

	/// <summary>Keeps particle counts and colours; emits nothing visible.</summary>
	public class ParticleSystem : Component
	{
		private Particle[] _Particles = new Particle[0];
		public bool enableEmission { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; }
		public float startLifetime { get; set; } = 1f;
		public float startRotation { get; set; }
		public float emissionRate { get; set; }
		public bool loop { get; set; }
		public float duration { get; set; } = 1f;
		public float playbackSpeed { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public int particleCount { get { return _Particles.Length; } }

		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
		public void Pause(bool withChildren = true) { isPlaying = false; }
		public void Clear(bool withChildren = true) { _Particles = new Particle[0]; }
		public bool IsAlive(bool withChildren = true) { return isPlaying || _Particles.Length > 0; }
		public void Simulate(float t, bool withChildren = true, bool restart = true) { }

		public void Emit(int count)
		{
			var added = Enumerable.Range(0, Math.Max(0, count)).Select(i => new Particle { position = transform.position, color = startColor, size = startSize, lifetime = startLifetime });
			_Particles = _Particles.Concat(added).ToArray();
		}

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, _Particles.Length);
			Array.Copy(_Particles, particles, n);
			return n;
		}

		public void SetParticles(Particle[] particles, int size) { _Particles = particles.Take(size).ToArray(); }

		public struct Particle
		{
			public Vector3 position, velocity;
			public Color32 color;
			public float size, lifetime, startLifetime, rotation;
		}
	}

	/// <summary>Names its clips; Play marks one playing for that clip's length; nothing moves.</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		private readonly Dictionary<string, AnimationClip> _Clips = new Dictionary<string, AnimationClip>();
		private float _PlayingUntil = -1f;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return Time.time < _PlayingUntil; } }

		public void AddClip(AnimationClip clip, string newName) { _Clips[newName] = clip; }
		public AnimationState this[string name] { get { return new AnimationState { name = name, clip = GetClip(name) }; } }
		public AnimationClip GetClip(string name) { return _Clips.TryGetValue(name, out var c) ? c : (clip != null && clip.name == name ? clip : null); }
		public bool Play() { return clip != null && Play(clip.name); }

		public bool Play(string animation)
		{
			var c = GetClip(animation);
			if (c == null) return false;
			_PlayingUntil = Time.time + c.length;
			return true;
		}

		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
		public void Stop() { _PlayingUntil = -1f; }
		public void Stop(string name) { Stop(); }
		public void Rewind() { }
		public void Sample() { }
		public bool IsPlaying(string name) { return isPlaying; }
		public System.Collections.IEnumerator GetEnumerator() { return _Clips.Keys.Select(k => this[k]).GetEnumerator(); }
	}

	public class AnimationState { public string name; public AnimationClip clip; public float speed = 1f; public float time; public float normalizedTime; public WrapMode wrapMode; public float length { get { return clip != null ? clip.length : 0f; } } }
	public class AnimationClip : Object { public float length { get; set; } public WrapMode wrapMode { get; set; } }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AudioClip : Object { public float length { get; set; } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; }
		public bool isPlaying { get; private set; }
		public float time { get; set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
	}

	public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; }

	public class Font : Object { }

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static bool Button(Rect position, string text) { return false; }
	}

	/// <summary>Sizes text as a fixed-width font of fontSize pixels.</summary>
	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { font = other.font; fontSize = other.fontSize; }
		public Font font { get; set; }
		public int fontSize { get; set; } = 12;
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
		public Vector2 CalcSize(GUIContent content) { int n = content.text == null ? 0 : content.text.Length; return new Vector2(n * fontSize * 0.6f, fontSize * 1.2f); }
	}

	public class GUIStyleState { public Color textColor { get; set; } public Texture2D background { get; set; } }
	public class GUIContent { public string text; public GUIContent() { } public GUIContent(string text) { this.text = text; } }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	/// <summary>Layers by name: Unity's built-in ones, and others numbered as they are first asked for.</summary>
	public struct LayerMask
	{
		private static readonly List<string> _Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static int NameToLayer(string layerName)
		{
			int i = _Names.IndexOf(layerName);
			if (i >= 0) return i;
			while (_Names.Count < 8) _Names.Add("");
			_Names.Add(layerName);
			return _Names.Count - 1;
		}

		public static string LayerToName(int layer) { return layer >= 0 && layer < _Names.Count ? _Names[layer] : ""; }
	}

	/// <summary>Unity's image-effect base (Standard Assets): checks support and stays enabled.</summary>
	public class PostEffectsBase : MonoBehaviour
	{
		protected bool isSupported = true;
		public virtual bool CheckResources() { return isSupported; }
		public virtual void Start() { CheckResources(); }
		protected bool CheckSupport(bool needDepth) { isSupported = SystemInfo.supportsImageEffects; return isSupported; }
		protected void ReportAutoDisable() { Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform."); }
		protected Material CheckShaderAndCreateMaterial(Shader s, Material m2Create) { return m2Create ?? new Material(s); }
	}
}
