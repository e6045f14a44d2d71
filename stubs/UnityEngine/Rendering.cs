// Stand-in for UnityEngine rendering: Camera, Light, Renderer, Material, textures, sprites, particles, GUI (engine not available here).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public Color backgroundColor;
		public float farClipPlane = 1000f;
		public float nearClipPlane = 0.3f;
		public float fieldOfView = 60f;

		/// The first enabled, active camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) {
					if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		float PixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float PixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		/// Pinhole projection from the camera's position, rotation, vertical fieldOfView and pixel size; z is the depth along forward.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = PixelWidth, h = PixelHeight;
			float x = (local.x / (local.z * t * (w / h)) + 1f) * 0.5f * w;
			float y = (local.y / (local.z * t) + 1f) * 0.5f * h;
			return new Vector3(x, y, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = PixelWidth, h = PixelHeight;
			Vector3 local = new Vector3((position.x / w * 2f - 1f) * t * (w / h), (position.y / h * 2f - 1f) * t, 1f);
			Vector3 dir = transform.rotation * local;
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}

		/// <summary>
		/// Draws nothing, unlike Unity, where Render draws the camera's view into its target at
		/// once.
		/// </summary>
		public void Render() { }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
		public LightShadows shadows;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		Material[] stored;

		public Material material {
			get { return materials[0]; }
			set { materials[0] = value; }
		}

		public Material[] materials {
			get {
				if (stored == null) stored = new Material[] { new Material() };
				return stored;
			}
			set { stored = value; }
		}

		public Bounds bounds {
			// A box at the transform's position sized by lossyScale, unlike Unity, where bounds
			// enclose the rendered mesh in world space.
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer { }

	public class Shader : Object { }

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { Texture t; textures.TryGetValue("_MainTex", out t); return t; } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { Vector2 v; offsets.TryGetValue("_MainTex", out v); return v; } set { offsets["_MainTex"] = value; } }

		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1 }

	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		public Texture2D() : this(1, 1) { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		/// Takes the size from a PNG or JPEG header (pixels are not decoded); true for any non-empty data.
		public bool LoadImage(byte[] data)
		{
			// Unity returns false for bytes it cannot decode; here only null or empty data fail,
			// and unknown bytes keep the old size.
			if (data == null || data.Length == 0) return false;
			int w, h;
			if (ImageBytes.ReadSize(data, out w, out h)) {
				width = w;
				height = h;
			}
			return true;
		}

		/// <summary>
		/// Copies nothing, unlike Unity, which reads pixels from the active render target into the
		/// texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToJPG() { return ImageBytes.Jpeg(width, height); }
		/// <summary>
		/// quality is ignored, and the bytes are the same grey placeholder whatever the texture
		/// holds, unlike Unity, which encodes its pixels.
		/// </summary>
		public byte[] EncodeToJPG(int quality) { return ImageBytes.Jpeg(width, height); }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		public bool Create() { return true; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// pivot and pixelsPerUnit are dropped, unlike Unity, where the sprite keeps them.
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public static class Graphics
	{
		/// <summary>
		/// Copies nothing, unlike Unity, which draws source into dest through the material's pass.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	public static class ScreenCapture
	{
		/// Writes a blank PNG of the screen size under Application.persistentDataPath (as on a device); superSize is ignored.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), ImageBytes.Png(Screen.width, Screen.height));
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogEndDistance = 300f;
		public static Material skybox;
		public static Color ambientSkyColor;
		public static Color ambientEquatorColor;
		public static Color ambientGroundColor;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying;

		public struct MainModule
		{
			ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public Color startColor { get { return system.startColor; } set { system.startColor = value; } }
		}

		public MainModule main { get { return new MainModule(this); } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class GUI
	{
		/// <summary>
		/// Always false and draws nothing, unlike Unity, which draws the button and returns true on
		/// the frame it is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
	}

	/// Builds placeholder image files and reads the size from image headers.
	internal static class ImageBytes
	{
		/// A valid grey baseline JPEG of the given size (every block is DC 0, end of block).
		public static byte[] Jpeg(int width, int height)
		{
			width = Math.Max(1, width);
			height = Math.Max(1, height);
			MemoryStream s = new MemoryStream();
			s.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xDB, 0, 67, 0 }, 0, 7);
			for (int i = 0; i < 64; i++) s.WriteByte(1);
			s.Write(new byte[] { 0xFF, 0xC0, 0, 11, 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 1, 1, 0x11, 0 }, 0, 13);
			foreach (byte tableClass in new byte[] { 0x00, 0x10 }) {
				s.Write(new byte[] { 0xFF, 0xC4, 0, 20, tableClass, 1 }, 0, 6);
				s.Write(new byte[16], 0, 16);
			}
			s.Write(new byte[] { 0xFF, 0xDA, 0, 8, 1, 1, 0x00, 0, 63, 0 }, 0, 10);
			long bits = 2L * ((width + 7) / 8) * ((height + 7) / 8);
			s.Write(new byte[bits / 8], 0, (int)(bits / 8));
			if (bits % 8 != 0) s.WriteByte((byte)(0xFF >> (int)(bits % 8)));
			s.Write(new byte[] { 0xFF, 0xD9 }, 0, 2);
			return s.ToArray();
		}

		/// A valid black RGB PNG of the given size.
		public static byte[] Png(int width, int height)
		{
			width = Math.Max(1, width);
			height = Math.Max(1, height);
			MemoryStream s = new MemoryStream();
			s.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, width);
			BigEndian(ihdr, 4, height);
			ihdr[8] = 8;
			ihdr[9] = 2;
			Chunk(s, "IHDR", ihdr);
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + 3 * width];
				for (int y = 0; y < height; y++) zs.Write(row, 0, row.Length);
			}
			Chunk(s, "IDAT", z.ToArray());
			Chunk(s, "IEND", new byte[0]);
			return s.ToArray();
		}

		public static bool ReadSize(byte[] d, out int width, out int height)
		{
			width = height = 0;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47) {
				width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			int i = 2;
			while (i + 9 < d.Length && d[i] == 0xFF) {
				byte m = d[i + 1];
				if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) {
					height = (d[i + 5] << 8) | d[i + 6];
					width = (d[i + 7] << 8) | d[i + 8];
					return true;
				}
				i += 2 + ((d[i + 2] << 8) | d[i + 3]);
			}
			return false;
		}

		static void BigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			byte[] all = new byte[4 + data.Length];
			Array.Copy(head, 4, all, 0, 4);
			Array.Copy(data, 0, all, 4, data.Length);
			byte[] tail = new byte[4];
			BigEndian(tail, 0, (int)Crc32(all));
			s.Write(tail, 0, 4);
		}

		public static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return ~crc;
		}
	}
}
