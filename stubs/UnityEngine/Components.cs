// Stand-ins for UnityEngine's built-in components that the game's scripts use: Camera, Canvas, CanvasGroup,
// Animator, AudioSource, MeshFilter and MeshRenderer. There is no display and no sound: they hold their settings;
// a camera maps screen and world points one to one, and a sound ends as soon as it starts.
using UnityEngine.Rendering;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get { return (Camera)Object.FindObjectOfType(typeof(Camera)); }
		}

		public bool orthographic { get; set; }

		public float orthographicSize { get; set; }

		public int cullingMask { get; set; }

		public CameraClearFlags clearFlags { get; set; }

		public Color backgroundColor { get; set; }

		public bool useOcclusionCulling { get; set; }

		public float depth { get; set; }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}
	}

	public sealed class Canvas : Behaviour
	{
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1;

		public bool interactable { get; set; } = true;
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name)
		{
		}
	}

	public class AudioBehaviour : Behaviour
	{
	}

	public sealed class AudioSource : AudioBehaviour
	{
		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}

		public void Play(ulong delay)
		{
		}

		public void Stop()
		{
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh _mesh;

		public Mesh mesh
		{
			get { return _mesh ?? (_mesh = new Mesh()); }
			set { _mesh = value; }
		}
	}

	public class Renderer : Component
	{
		public Material material { get; set; }

		public LightProbeUsage lightProbeUsage { get; set; }

		public ReflectionProbeUsage reflectionProbeUsage { get; set; }

		public ShadowCastingMode shadowCastingMode { get; set; }

		public bool receiveShadows { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class GUI
	{
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}

	// A text's layout, measured in a plain way: every character is CharacterWidth units wide, on one line.
	public struct TextGenerationSettings
	{
		internal Vector2 _extents;
	}

	public sealed class TextGenerator
	{
		internal const float CharacterWidth = 7;

		public int characterCount { get; private set; }

		public bool Populate(string str, TextGenerationSettings settings)
		{
			characterCount = Mathf.Min(str.Length, Mathf.FloorToInt(settings._extents.x / CharacterWidth));
			return true;
		}
	}
}
