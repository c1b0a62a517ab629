// Plain stand-in for the Unity engine's rendering, which draws nothing: cameras with orthographic
// projections, materials, shaders, textures (atlas packing by rows), meshes, renderers with bounds
// worked out from a text mesh or a mesh, text meshes, fonts, trails, particles, lights, layers,
// Resources.Load (missing art: a blank material with a blank texture), Gizmos and GUI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public bool orthographic;
		public float orthographicSize = 5f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth, fov = 60f;

		public static Camera main
		{
			get
			{
				return Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public void ResetAspect() { }

		// Orthographic projection onto the screen: the view is 2 * orthographicSize high.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float pixels = Screen.height / (2f * orthographicSize);
			return new Vector3(Screen.width / 2f + v.x * pixels, Screen.height / 2f + v.y * pixels, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			float units = 2f * orthographicSize / Screen.height;
			Vector3 local = new Vector3((p.x - Screen.width / 2f) * units, (p.y - Screen.height / 2f) * units, nearClipPlane);
			return new Ray(transform.position + transform.rotation * local, transform.forward);
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		// Packs the textures left to right in rows no wider than maximumAtlasSize; gives each one's
		// place as a rectangle in UV space of the resulting texture.
		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize)
		{
			Rect[] places = new Rect[textures.Length];
			int x = 0, y = 0, rowHeight = 0, used = 0;
			for (int i = 0; i < textures.Length; i++)
			{
				Texture2D t = textures[i];
				if (x > 0 && x + t.width > maximumAtlasSize)
				{
					x = 0;
					y += rowHeight + padding;
					rowHeight = 0;
				}
				places[i] = new Rect(x, y, t.width, t.height);
				x += t.width + padding;
				rowHeight = Math.Max(rowHeight, t.height);
				used = Math.Max(used, x - padding);
			}
			width = Math.Max(1, used);
			height = Math.Max(1, y + rowHeight);
			for (int i = 0; i < places.Length; i++)
				places[i] = new Rect(places[i].x / width, places[i].y / height, places[i].width / width, places[i].height / height);
			return places;
		}
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Color color = Color.white;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			color = source.color;
			properties = new Dictionary<string, object>(source.properties);
		}
		public void SetVector(string property, Vector4 value) { properties[property] = value; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public float GetFloat(string property) { return properties.TryGetValue(property, out object v) ? (float)v : 0f; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		Material instance;
		public Material sharedMaterial;
		public bool enabled = true;

		// The first read makes the renderer's own copy of its material, as in the engine.
		public Material material
		{
			get
			{
				if (instance == null || instance != sharedMaterial) instance = sharedMaterial = new Material(sharedMaterial ?? Resources.Blank());
				return instance;
			}
			set { instance = sharedMaterial = value; }
		}

		internal override void OnCloned() { instance = null; }

		// World-space bounds of what the object shows: its text mesh's text, or its mesh.
		public Bounds bounds
		{
			get
			{
				TextMesh text = GetComponent<TextMesh>();
				Vector3 scale = transform.lossyScale;
				if (text != null)
				{
					string[] lines = (text.text ?? "").Split('\n');
					float glyph = text.characterSize * TextMesh.glyphSize;
					Vector3 size = new Vector3(lines.Max(l => l.Length) * glyph * 0.6f * Math.Abs(scale.x),
						glyph * (1 + (lines.Length - 1) * text.lineSpacing) * Math.Abs(scale.y), 0f);
					return new Bounds(transform.position, size);
				}
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter == null || filter.sharedMesh == null || filter.sharedMesh.vertices.Length == 0) return new Bounds(transform.position, Vector3.zero);
				Vector3[] points = filter.sharedMesh.vertices.Select(transform.TransformPoint).ToArray();
				Vector3 min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z));
				Vector3 max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z));
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class TextMesh : Component
	{
		// A glyph of character size 1 is this many units high; its advance is six tenths of that.
		internal const float glyphSize = 10f;
		public string text = "";
		public float characterSize = 1f, lineSpacing = 1f;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Font font;
	}

	public class Font : Object
	{
		public Material material = new Material((Shader)null);
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour { }

	public static class LayerMask
	{
		static readonly List<string> names = new List<string> { "Default" };

		// A name gets a fixed number on first use.
		public static int NameToLayer(string name)
		{
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}
	}

	public static class Resources
	{
		internal static Material Blank() { return new Material((Shader)null) { mainTexture = new Texture2D(1, 1) }; }

		// There is no art: every path gives a blank material with a blank texture.
		public static Object Load(string path, Type type)
		{
			Material m = Blank();
			m.name = path;
			return m;
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}
}
