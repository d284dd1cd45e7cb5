// Stand-in for the Unity engine: rendering data holders (Sprite, textures with real PNG bytes, Material, renderers, particles, Camera, Screen, Cursor, QualitySettings).
using System;
using System.Collections.Generic;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	public enum CursorMode { Auto, ForceSoftware }
	public enum CursorLockMode { None, Locked, Confined }

	public abstract class Texture : Object
	{
		[SerializeField] protected int m_Width, m_Height;
		[SerializeField] internal Color[] pixels = new Color[0];
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
		internal void Resize(int w, int h) { m_Width = w; m_Height = h; pixels = new Color[w * h]; }
	}

	public partial class Texture2D : Texture
	{
		public TextureFormat format = TextureFormat.RGBA32;
		Texture2D() { }
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { Resize(width, height); this.format = format; }


		/// <summary>Copies from RenderTexture.active (the screen, all black, when none) into this texture.</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
		{
			var rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
					if (dx < 0 || dy < 0 || dx >= m_Width || dy >= m_Height) continue;
					bool inside = rt != null && sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height;
					pixels[dy * m_Width + dx] = inside ? rt.pixels[sy * rt.width + sx] : Color.black;
				}
		}

		/// <summary>Real PNG bytes (RGBA: the encoder's RGB rows are unreadable) of the pixels, row 0 at the bottom as Unity stores them.</summary>
		public byte[] EncodeToPNG()
		{
			bool alpha = format != TextureFormat.RGB24;
			var png = PngBuilder.Create(m_Width, m_Height, true);
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = pixels[y * m_Width + x];
					png.SetPixel(new Pixel(c.r, c.g, c.b, alpha ? c.a : (byte)255, false), x, m_Height - 1 - y);
				}
			return png.Save();
		}

		/// <summary>Reads PNG bytes: the texture takes the image's size and pixels. False if they are no PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			Png png;
			try { png = Png.Open(data); }
			catch (Exception) { return false; }
			Resize(png.Width, png.Height);
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					var p = png.GetPixel(x, m_Height - 1 - y);
					pixels[y * m_Width + x] = new Color32(p.R, p.G, p.B, p.A);
				}
			return true;
		}
	}

	public partial class RenderTexture : Texture
	{
		public static RenderTexture active;
		RenderTexture() { }
		public RenderTexture(int width, int height, int depth) { Resize(width, height); }
	}

	public partial class Sprite : Object
	{
		public Rect rect;
		public float pixelsPerUnit = 100f;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			// Of the texture this sprite keeps only its name, and the pivot is ignored, whereas a
			// Unity sprite keeps both its texture and its pivot.
			return new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		}
	}

	public partial class Material : Object
	{
		[SerializeField] Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }

		T Get<T>(string key, T d) { return props.TryGetValue(key, out var v) && v is T t ? t : d; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { return Get(name, Color.white); }
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetVector(string name, Vector4 value) { props[name] = value; }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "_ST.offset"] = value; }
	}

	public partial class Renderer : Component
	{
		public string sortingLayerName = "Default";
		[SerializeField] Material m_Material;
		[NonSerialized] bool instanced;

		public Material sharedMaterial { get { return m_Material; } }
		/// <summary>The first read makes this renderer its own copy of the shared material, as Unity does.</summary>
		public Material material
		{
			get
			{
				if (!instanced && m_Material != null) { m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" }; instanced = true; }
				return m_Material;
			}
			set { m_Material = value; instanced = true; }
		}
		/// <summary>Centred on the object; a sprite's size in units, else one unit, times the scale.</summary>
		public Bounds bounds
		{
			get
			{
				var s = this is SpriteRenderer sr && sr.sprite != null ? new Vector3(sr.sprite.rect.width, sr.sprite.rect.height, 0f) / sr.sprite.pixelsPerUnit : Vector3.one;
				return Physics.Box(transform, Vector3.zero, s);
			}
		}
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer { }

	public partial class LineRenderer : Renderer
	{
		/// <summary>
		/// This does nothing in the stub, while Unity's LineRenderer sets the points the line is
		/// drawn through.
		/// </summary>
		public void SetPositions(Vector3[] p) { }
	}

	public partial class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	public partial class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant, constantMin, constantMax;
			public MinMaxCurve(float c) { constant = constantMin = constantMax = c; }
			public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
		}
		[Serializable]
		public class EmissionModule
		{
			public MinMaxCurve rateOverTime = 10f;
		}
		[SerializeField] EmissionModule m_Emission = new EmissionModule();
		public EmissionModule emission { get { return m_Emission; } }

		/// <summary>
		/// Play and Simulate do nothing here, whereas in Unity they start the system and advance
		/// its particles by the given time.
		/// </summary>
		public void Play() { }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}

	public partial class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public float orthographicSize = 5f;
		public Color backgroundColor = Color.black;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		/// <summary>Draws nothing: the target texture is left all background colour.</summary>
		public void Render()
		{
			if (targetTexture != null) for (int i = 0; i < targetTexture.pixels.Length; i++) targetTexture.pixels[i] = backgroundColor;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable numbers in this stub, whereas Unity's Screen.width and height
		/// are read-only and report the real window size.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
		public static Texture2D texture;
		/// <summary>
		/// Only the texture is kept here. Unity also uses the hotspot and mode to place and draw
		/// the cursor.
		/// </summary>
		public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static string[] names = { "Low", "Medium", "High" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}
}
