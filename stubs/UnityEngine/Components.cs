// Stand-in for the Unity engine's components that draw, sound and collide: they keep what the
// scripts set (materials, texts, clips) and draw nothing; colliders are boxes for the host's rays.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here; Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// No pixels are copied here, and Apply uploads nothing; in Unity, ReadPixels reads from
		/// the active render target into the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
		}
		public void SetFloat(string property, float value) { floats[property] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_shared, m_instance;
		public Material sharedMaterial
		{
			get { return m_instance ?? m_shared; }
			set { m_shared = value; m_instance = null; }
		}
		// as in Unity: the first use makes the renderer's own copy of the shared material
		public Material material
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = m_shared == null ? new Material((Shader)null) : new Material(m_shared);
					m_instance.name = (m_shared == null ? "" : m_shared.name) + " (Instance)";
				}
				return m_instance;
			}
			set { m_shared = value; m_instance = null; }
		}
		/// <summary>
		/// This is a unit box scaled by lossyScale that ignores rotation and mesh; Unity takes a
		/// renderer's bounds from its mesh.
		/// </summary>
		public virtual Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer
	{
		public override Bounds bounds
		{
			get
			{
				TextMesh t = GetComponent<TextMesh>();
				if (t == null) return base.bounds;
				string[] lines = (t.text ?? "").Split('\n');
				Vector3 s = transform.lossyScale;
				float w = lines.Max(l => l.Length) * 0.1f * t.characterSize * Math.Abs(s.x);
				return new Bounds(transform.position, new Vector3(w, lines.Length * 0.1f * t.characterSize * Math.Abs(s.y), 0));
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float characterSize = 1;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= points.Length) Array.Resize(ref points, index + 1);
			points[index] = position;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public static class GL
	{
		public static int clears;
		/// <summary>
		/// Only calls are counted here; Unity clears the current render target.
		/// </summary>
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { clears++; }
	}

	// An orthographic camera looking along its forward axis (+z unless turned)
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float depth;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		public RenderTexture targetTexture;

		/// <summary>
		/// The first enabled camera on an active object is chosen, tagged or not; Unity's
		/// Camera.main looks only at cameras tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.all.ToArray())
					if (g.activeInHierarchy)
						foreach (Camera c in g.GetComponents<Camera>())
							if (c.enabled) return c;
				return null;
			}
		}
		internal static IEnumerable<Camera> active
		{
			get
			{
				return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>())
					.Where(c => c.enabled).OrderByDescending(c => c.depth).ToList();
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		/// <summary>
		/// Nothing is drawn here; in Unity, Render draws the camera's view at once.
		/// </summary>
		public void Render() { }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographicSize, w = h * aspect;
			return transform.position + transform.rotation * new Vector3((v.x * 2 - 1) * w, (v.y * 2 - 1) * h, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographicSize, w = h * aspect;
			return new Vector3((local.x / w + 1) * 0.5f, (local.y / h + 1) * 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(near, transform.rotation * Vector3.forward);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here unless a script sets another length; in Unity the
		/// length comes from the clip's audio data.
		/// </summary>
		public float length = 1;
		public AudioClip(string name) { this.name = name; }
	}

	// Keeps what it was last told to play; a clip plays for its length in game time
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public AudioClip lastOneShot;
		public int plays;
		double playingUntil = -1;
		public bool isPlaying { get { return playingUntil > Time.now || (loop && playingUntil >= 0); } }
		public void Play()
		{
			plays++;
			playingUntil = Time.now + (clip == null ? 0 : clip.length);
		}
		public void Stop() { playingUntil = -1; }
		public void PlayOneShot(AudioClip c)
		{
			plays++;
			lastOneShot = c;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() { return text; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }

		// The box in the world: its centre, its three unit axes and its half sizes along them
		internal void Box(out Vector3 c, out Vector3[] axes, out float[] half)
		{
			N.Matrix4x4 m = transform.World;
			c = transform.TransformPoint(Center);
			N.Vector3[] rows = { new N.Vector3(m.M11, m.M12, m.M13), new N.Vector3(m.M21, m.M22, m.M23), new N.Vector3(m.M31, m.M32, m.M33) };
			Vector3[] units = { Vector3.right, Vector3.up, Vector3.forward };
			axes = new Vector3[3];
			half = new float[3];
			for (int i = 0; i < 3; i++)
			{
				float len = rows[i].Length();
				axes[i] = len > 1e-9f ? Vector3.From(rows[i] / len) : transform.rotation * units[i];
				half[i] = len * Math.Abs(Size[i]) * 0.5f;
			}
		}
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		// Slab test of a ray against the box; a box of no width or height along the ray is missed
		internal bool Raycast(Ray ray, out float distance)
		{
			Vector3 c;
			Vector3[] axes;
			float[] half;
			Box(out c, out axes, out half);
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				double e = Vector3.Dot(axes[i], c - ray.origin), f = Vector3.Dot(axes[i], ray.direction);
				if (Math.Abs(f) > 1e-9)
				{
					double t1 = (e + half[i]) / f, t2 = (e - half[i]) / f;
					tmin = Math.Max(tmin, Math.Min(t1, t2));
					tmax = Math.Min(tmax, Math.Max(t1, t2));
				}
				else if (Math.Abs(e) > half[i] || half[i] == 0) return false;
			}
			if (tmin > tmax + 1e-6 || tmin < 0) return false;
			distance = (float)tmin;
			return true;
		}
		public Bounds bounds
		{
			get
			{
				Vector3 c;
				Vector3[] axes;
				float[] half;
				Box(out c, out axes, out half);
				Vector3 ext = Vector3.zero;
				for (int i = 0; i < 3; i++)
					ext += new Vector3(Math.Abs(axes[i].x), Math.Abs(axes[i].y), Math.Abs(axes[i].z)) * half[i];
				return new Bounds(c, ext * 2);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> colliders
		{
			get { return GameObject.all.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled); }
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, ~0); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, ~0); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in colliders)
			{
				float d;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, out d) || d > best) continue;
				best = d;
				hit = new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d };
			}
			return hit.collider != null;
		}
	}
}
