// Stand-in of the Unity engine's rendering, GUI, animation and sound (UnityEngine 4.x). Nothing is
// drawn or heard: each keeps what it was given, so that a run or a test can read it; legacy clips
// keep their time, so that isPlaying ends with the clip.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here; the engine returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public int renderQueue = 2000;
		readonly Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();

		public Material(Shader shader) { this.shader = shader; name = shader?.name; }
		public void SetFloat(string property, float value) => values[property] = new Vector4(value, 0, 0, 0);
		public float GetFloat(string property) => values.TryGetValue(property, out Vector4 v) ? v.x : 0;
		public void SetVector(string property, Vector4 value) => values[property] = value;
		public Vector4 GetVector(string property) => values.TryGetValue(property, out Vector4 v) ? v : new Vector4();
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, RGB565 = 4 }

	public class RenderTexture : Texture
	{
		public int depth, antiAliasing = 1;
		public RenderTextureFormat format;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width; this.height = height; this.depth = depth; this.format = format;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>Each renderer holds its own materials, as the engine's material instances.</summary>
		public Material[] materials = { new Material(Shader.Find("Diffuse")) };
		public Material material { get => materials[0]; set => materials[0] = value; }
		internal override void Cloned() => materials = materials.Select(m => m == null ? null : (Material)m.Copy()).ToArray();
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUISkin : Object { }

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		/// <summary>What this frame's OnGUI drew.</summary>
		public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();
		public static void DrawTexture(Rect position, Texture image)
		{
			if (Event.current == null) throw new System.ArgumentException("You can only call GUI functions from inside OnGUI.");
			if (Event.current.type == EventType.Repaint) drawn.Add((position, image));
		}
	}

	public enum EventType { Repaint = 7, Layout = 8 }

	/// <summary>The GUI event that OnGUI is called for: each frame a layout pass, then a repaint that draws.</summary>
	public class Event
	{
		public static Event current { get; internal set; }
		public EventType type { get; internal set; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, aspect = (float)Screen.width / Screen.height, nearClipPlane = 0.3f, farClipPlane = 1000;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		Matrix4x4? custom;
		public float fov { get => fieldOfView; set => fieldOfView = value; }
		public Matrix4x4 projectionMatrix
		{
			get => custom ?? Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			set => custom = value;
		}
		public void ResetProjectionMatrix() => custom = null;
	}

	public static class Graphics
	{
		public static RenderTexture activeTarget;
		public static int blits;
		public static (Texture source, RenderTexture dest, Material mat) lastBlit;
		public static void SetRenderTarget(RenderTexture rt) => activeTarget = rt;
		public static void Blit(Texture source, RenderTexture dest, Material mat) { blits++; lastBlit = (source, dest, mat); }
	}

	public static class GL
	{
		/// <summary>
		/// The body is empty, so nothing is cleared, unlike the engine, which clears the active
		/// render target.
		/// </summary>
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
	}

	public class AnimationState
	{
		public string name;
		public float length, speed = 1, time;
		public bool enabled;
	}

	/// <summary>Legacy animation: clips are a name and a length, played once.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;
		public void AddClip(string name, float length) => states[name] = new AnimationState { name = name, length = length };
		public bool isPlaying => states.Values.Any(s => s.enabled);
		public bool IsPlaying(string name) => this[name]?.enabled == true;

		public bool Play(string name)
		{
			if (this[name] == null) return false;
			foreach (AnimationState s in states.Values) s.enabled = false;
			this[name].time = 0;
			this[name].enabled = true;
			return true;
		}

		/// <summary>Without blending: a clip already playing goes on, another starts.</summary>
		public void CrossFade(string name)
		{
			if (!IsPlaying(name)) Play(name);
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values.Where(s => s.enabled))
				if ((s.time += dt * s.speed) >= s.length) s.enabled = false;
		}

		internal override void Cloned() => states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, length = p.Value.length, speed = p.Value.speed, time = p.Value.time, enabled = p.Value.enabled });
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		/// <summary>
		/// Triggers stay set here; in the engine, a transition that uses a trigger resets it.
		/// </summary>
		public void SetTrigger(string name) => parameters[name] = true;
		public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
		internal override void Cloned() => parameters = new Dictionary<string, bool>(parameters);
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>How often Play was called.</summary>
		public int timesPlayed;
		/// <summary>
		/// isPlaying never turns false again here, while the engine's clears when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; timesPlayed++; }
	}
}
