// Stand-in for the Unity engine's graphics and physics types (Camera, Texture2D, Sprite, SpriteRenderer,
// Renderer, Material, RenderTexture, Graphics, colliders): no rendering. Texture2D keeps real pixels
// and reads/writes PNG and JPEG through SkiaSharp; colliders answer hit tests on their rectangles and circles;
// the camera maps screen to world one to one, as the pixel-perfect tk2d camera does.
using System;
using System.Linq;
using SkiaSharp;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	/// <summary>Pixels bottom row first, as Unity keeps them.</summary>
	public class Texture2D : Texture
	{
		Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Resize(width, height);
			// A new texture is grey until written, like Unity's.
			for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color32(205, 205, 205, 255);
		}

		void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color32[w * h];
		}

		public Color32[] GetPixels32() => (Color32[])pixels.Clone();
		public void SetPixels32(Color32[] colors) => Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length));
		public Color[] GetPixels() => pixels.Select(p => (Color)p).ToArray();
		public void SetPixels(Color[] colors) { for (int i = 0; i < Math.Min(colors.Length, pixels.Length); i++) pixels[i] = colors[i]; }
		public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		/// <summary>Copies the active render texture's pixels into this texture at (destX, destY).</summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			Texture2D src = RenderTexture.active?.contents;
			if (src == null) return;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, src.GetPixel((int)source.x + x, (int)source.y + y));
		}

		/// <summary>Decodes PNG or JPEG bytes, taking the image's size; false when they are no image.</summary>
		public bool LoadImage(byte[] data)
		{
			using SKBitmap decoded = SKBitmap.Decode(data);
			if (decoded == null) return false;
			using SKBitmap bmp = decoded.Copy(SKColorType.Rgba8888);
			Resize(bmp.Width, bmp.Height);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					SKColor c = bmp.GetPixel(x, height - 1 - y);
					pixels[y * width + x] = new Color32(c.Red, c.Green, c.Blue, c.Alpha);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			using var bmp = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul);
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[y * width + x];
					bmp.SetPixel(x, height - 1 - y, new SKColor(c.r, c.g, c.b, c.a));
				}
			using SKData png = bmp.Encode(SKEncodedImageFormat.Png, 100);
			return png.ToArray();
		}
	}

	public sealed class RenderTexture : Texture
	{
		internal Texture2D contents;
		public static RenderTexture active;
		RenderTexture(int w, int h) { width = w; height = h; contents = new Texture2D(w, h); }
		public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height);
		public void Release() { }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public static class Graphics
	{
		/// <summary>Copies a texture into a render texture.</summary>
		public static void Blit(Texture source, RenderTexture dest)
		{
			if (source is Texture2D t) dest.contents.SetPixels32(t.GetPixels32());
		}

		/// <summary>Draws a texture over the active render texture in the given screen rectangle, blending by alpha.</summary>
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
			Texture2D target = RenderTexture.active?.contents;
			if (target == null || !(texture is Texture2D src)) return;
			for (int y = 0; y < (int)screenRect.height; y++)
				for (int x = 0; x < (int)screenRect.width; x++)
				{
					Color s = src.GetPixel(x * src.width / Math.Max(1, (int)screenRect.width), y * src.height / Math.Max(1, (int)screenRect.height));
					int tx = (int)screenRect.x + x, ty = (int)screenRect.y + y;
					Color d = target.GetPixel(tx, ty);
					target.SetPixel(tx, ty, new Color(s.r * s.a + d.r * (1 - s.a), s.g * s.a + d.g * (1 - s.a), s.b * s.a + d.b * (1 - s.a), Math.Max(d.a, s.a)));
				}
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Material(Shader shader) { name = shader?.name ?? ""; }
	}

	public class Renderer : Component
	{
		public Material material = new Material(null);
		public bool enabled = true;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>In pixels from the lower-left corner; Create takes it as a fraction of the rect.</summary>
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture?.name ?? "" };
		public Bounds bounds => new Bounds(new Vector3(rect.width / 2 - pivot.x, rect.height / 2 - pivot.y, 0), new Vector3(rect.width, rect.height, 0));
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Bounds bounds => sprite == null ? new Bounds(transform.position, Vector3.zero)
			: new Bounds(transform.position, Vector3.Scale(sprite.bounds.size, transform.lossyScale));
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 384;
		/// <summary>The scene's camera; the host puts one in each scene, and one is made when a scene has none.</summary>
		public static Camera main
		{
			get
			{
				Camera cam = Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
				return cam ?? new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
			}
		}
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
		public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, -1000), new Vector3(0, 0, 1));
	}

	/// <summary>Base of the colliders: a shape around the object's position, hit-tested in the XY plane.</summary>
	public abstract class Collider : Behaviour
	{
		internal abstract bool Covers(Vector2 world);

		/// <summary>Size of the sprite on this object (tk2d or Unity), used when a collider has no size of its own.</summary>
		internal Vector3 SpriteSize()
		{
			foreach (Component c in gameObject.components)
			{
				if (c is SpriteRenderer sr && sr.sprite != null) return sr.sprite.bounds.size;
				if (c is ISizedSprite s) return s.LocalSize;
			}
			return Vector3.zero;
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!enabled || !gameObject.activeInHierarchy || Math.Abs(ray.direction.z) < 1e-6f) return false;
			float d = (transform.position.z - ray.origin.z) / ray.direction.z;
			Vector3 p = ray.GetPoint(d);
			if (d < 0 || d > maxDistance || !Covers(p)) return false;
			hit = new RaycastHit { point = p, distance = d, collider = this };
			return true;
		}

		public bool OverlapPoint(Vector2 point) => enabled && gameObject.activeInHierarchy && Covers(point);

		protected bool InBox(Vector2 world, Vector3 center, Vector3 size)
		{
			Vector3 local = transform.InverseTransformPoint(new Vector3(world.x, world.y, transform.position.z)) - center;
			return Math.Abs(local.x) <= size.x / 2 && Math.Abs(local.y) <= size.y / 2;
		}
	}

	/// <summary>A sprite component that knows its size in local units (tk2d sprites).</summary>
	public interface ISizedSprite { Vector3 LocalSize { get; } }

	public class BoxCollider : Collider
	{
		Vector3 ownSize;
		bool sized;
		public Vector3 center;
		public Vector3 size
		{
			get => sized ? ownSize : SpriteSize();
			set { ownSize = value; sized = true; }
		}
		public Vector3 extents { get => size * 0.5f; set => size = value * 2; }
		internal override bool Covers(Vector2 p) => InBox(p, center, size);
	}

	public abstract class Collider2D : Collider { }

	public class BoxCollider2D : Collider2D
	{
		Vector2 ownSize;
		bool sized;
		public Vector2 offset;
		public Vector2 size
		{
			get => sized ? ownSize : (Vector2)SpriteSize();
			set { ownSize = value; sized = true; }
		}
		internal override bool Covers(Vector2 p) => InBox(p, offset, size);
		/// <summary>World bounds (axis-aligned, unrotated).</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(s.x), Math.Abs(s.y), float.PositiveInfinity));
			}
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		internal override bool Covers(Vector2 p) => InBox(p, GetComponent<SpriteRenderer>()?.sprite?.bounds.center ?? Vector3.zero, SpriteSize());
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public Vector2 offset;
		internal override bool Covers(Vector2 p)
		{
			Vector3 local = transform.InverseTransformPoint(new Vector3(p.x, p.y, transform.position.z));
			return (((Vector2)local) - offset).magnitude <= radius;
		}
	}
}
