// Stand-in for the Unity engine's rendering, sound, particles and animation: they hold their values and draw or play nothing; a camera keeps its projection math.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material _Material;
		public Material material { get { return _Material ?? (_Material = new Material((Shader)null)); } set { _Material = value; } }
		/// <summary>A unit cube scaled by the transform, as the plainest mesh.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> _Properties = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; foreach (var p in source._Properties) _Properties[p.Key] = p.Value; }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetFloat(string name, float value) { _Properties[name] = value; }
		public void SetColor(string name, Color value) { _Properties[name] = value; }
		public Color GetColor(string name) { return _Properties.TryGetValue(name, out var v) && v is Color c ? c : Color.white; }
		public void SetTexture(string name, Texture value) { _Properties[name] = value; }
		public void SetTextureOffset(string name, Vector2 offset) { _Properties[name + "_Offset"] = offset; }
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
		/// <summary>
		/// A coordinate outside the texture is dropped here, whereas Unity clamps or repeats it
		/// according to the texture's wrap mode.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) _Pixels[y * width + x] = color; }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public static class Graphics
	{
		/// <summary>
		/// Both overloads write nothing into dest, unlike Unity, which renders source into it
		/// (through mat when one is given).
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
	}

	public class Camera : Behaviour
	{
		private static readonly List<Camera> _Cameras = new List<Camera>();
		public Camera() { _Cameras.Add(this); }

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main { get { return _Cameras.FirstOrDefault(c => c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera")); } }

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public RenderTexture targetTexture { get; set; }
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
	}

	/// <summary>Keeps particle counts and colours; emits nothing visible.</summary>
	public class ParticleSystem : Component
	{
		private Particle[] _Particles = new Particle[0];
		public bool enableEmission { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startLifetime { get; set; } = 1f;
		public float startRotation { get; set; }
		public bool isPlaying { get; private set; }
		public int particleCount { get { return _Particles.Length; } }

		public bool IsAlive(bool withChildren = true) { return isPlaying || _Particles.Length > 0; }

		public void Emit(int count)
		{
			var added = Enumerable.Range(0, Math.Max(0, count)).Select(i => new Particle { position = transform.position, color = startColor, size = startSize, lifetime = startLifetime });
			// Particles here never age or die, and Emit leaves isPlaying false, so they stay until
			// SetParticles replaces them; in Unity each particle dies when its lifetime runs out.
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
			public Vector3 position;
			public Color32 color;
			public float size, lifetime;
		}
	}

	/// <summary>Names its clips; Play marks one playing for that clip's length; nothing moves.</summary>
	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		private readonly Dictionary<string, AnimationClip> _Clips = new Dictionary<string, AnimationClip>();
		private float _PlayingUntil = -1f;
		public AnimationClip clip { get; set; }
		public bool isPlaying { get { return Time.time < _PlayingUntil; } }

		public AnimationState this[string name] { get { return new AnimationState { name = name, clip = GetClip(name) }; } }
		public AnimationClip GetClip(string name) { return _Clips.TryGetValue(name, out var c) ? c : (clip != null && clip.name == name ? clip : null); }

		public bool Play(string animation)
		{
			var c = GetClip(animation);
			if (c == null) return false;
			_PlayingUntil = Time.time + c.length;
			return true;
		}

		public System.Collections.IEnumerator GetEnumerator() { return _Clips.Keys.Select(k => this[k]).GetEnumerator(); }
	}

	public class AnimationState { public string name; public AnimationClip clip; public float length { get { return clip != null ? clip.length : 0f; } } }
	public class AnimationClip : Object { public float length { get; set; } }

	public class AudioClip : Object { public float length { get; set; } }

	public class Font : Object { }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
	}

	/// <summary>Sizes text as a fixed-width font of fontSize pixels.</summary>
	public class GUIStyle
	{
		public GUIStyle() { }
		public Font font { get; set; }
		public int fontSize { get; set; } = 12;
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		/// <summary>
		/// Unity measures with the font's glyphs; here each character is 0.6 × fontSize wide and a
		/// line is 1.2 × fontSize tall, so "abc" at the default 12 gives (21.6, 14.4), and Unity's
		/// default fontSize is 0.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) { int n = content.text == null ? 0 : content.text.Length; return new Vector2(n * fontSize * 0.6f, fontSize * 1.2f); }
	}

	public class GUIStyleState { public Color textColor { get; set; } }
	public class GUIContent { public string text; public GUIContent() { } public GUIContent(string text) { this.text = text; } }

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	/// <summary>Layers by name: Unity's built-in ones, and others numbered as they are first asked for.</summary>
	public struct LayerMask
	{
		private static readonly List<string> _Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>
		/// Unity returns -1 for a name with no layer; here an unknown name is appended after the
		/// list is padded to index 8, so the first new name gets 8 and the next gets 9.
		/// </summary>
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
		/// <summary>
		/// needDepth is ignored; the Standard Assets version also checks depth-texture support and
		/// disables the effect when a check fails.
		/// </summary>
		protected bool CheckSupport(bool needDepth) { isSupported = SystemInfo.supportsImageEffects; return isSupported; }
		protected void ReportAutoDisable() { Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform."); }
	}
}
