// Stand-ins for Unity's asset types (Sprite, Texture, Texture2D, Font, AudioClip, Material, Shader, Mesh, TextAsset)
// and Resources.Load: a file shipped under src/Assets/Resources/ loads as a TextAsset (its bytes); art is
// not shipped, so art is a blank placeholder.
using System;
using System.IO;

namespace UnityEngine
{
	public sealed class Sprite : Object
	{
	}

	public class Texture : Object
	{
		public int width { get; set; }

		public int height { get; set; }
	}

	public sealed class Texture2D : Texture
	{
		Color32[] _pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			_pixels = new Color32[width * height];
		}

		public Color32[] GetPixels32()
		{
			return (Color32[])_pixels.Clone();
		}

		public void SetPixels32(Color32[] colors)
		{
			_pixels = (Color32[])colors.Clone();
		}

		public void Apply()
		{
		}
	}

	public sealed class Font : Object
	{
	}

	public sealed class AudioClip : Object
	{
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader)
		{
		}

		public void SetColor(string name, Color value)
		{
		}

		public void SetTexture(string name, Texture value)
		{
		}
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; }

		public Vector2[] uv { get; set; }

		public Vector2[] uv2 { get; set; }

		public int[] triangles { get; set; }

		public Color[] colors { get; set; }

		public Color32[] colors32 { get; set; }
	}

	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; }
	}

	public sealed class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		// A shipped file (any extension) loads as a TextAsset; otherwise art of the asked type, blank
		// (a plain Load of a missing file gives a blank Texture2D, as the game loads only images that way).
		static Object Load(string path, Type type)
		{
			string folder = Path.Combine(Application.AssetsFolder, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			Object asset;
			if (files.Length > 0 && type.IsAssignableFrom(typeof(TextAsset)))
				asset = new TextAsset(File.ReadAllBytes(files[0]));
			else if (type == typeof(Object) || type == typeof(Texture) || type == typeof(Texture2D))
				asset = new Texture2D(1, 1);
			else if (type == typeof(Sprite) || type == typeof(Font) || type == typeof(AudioClip) || type == typeof(Shader))
				asset = (Object)Activator.CreateInstance(type);
			else
				return null;
			asset.name = Path.GetFileName(path);
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation operation = new AsyncOperation();
			operation.progress = 1;
			operation.isDone = true;
			return operation;
		}
	}
}
