// Stand-ins for UnityEngine.Application, Screen, Time and Input, with the enums they use. The data paths are
// settings: UNITY_PERSISTENT_DATA_PATH (default: a "CSD" folder under the system temp folder) and
// UNITY_STREAMING_ASSETS_PATH (default: src/Assets/StreamingAssets of the repo, found upwards from the program).
// There is no network, no mouse and no display: the screen is a fixed 1920x1080. A key is let go of only when a
// test or the host says so (Engine.ReleaseKey).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer = 13,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable
	}

	public enum ScreenOrientation
	{
		Portrait = 1,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		Landscape = 3
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public enum CameraClearFlags
	{
		SolidColor = 2
	}

	public static class Application
	{
		static string _assetsFolder;

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Path.GetTempPath(), "CSD");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(AssetsFolder, "StreamingAssets") : path;
			}
		}

		// src/Assets of the repo, looked for upwards from the program's folder, then from the working folder.
		internal static string AssetsFolder
		{
			get
			{
				if (_assetsFolder != null)
					return _assetsFolder;
				foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				{
					for (DirectoryInfo folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
					{
						string assets = Path.Combine(folder.FullName, "src", "Assets");
						if (Directory.Exists(assets))
							return _assetsFolder = assets;
					}
				}
				return _assetsFolder = Path.Combine(Directory.GetCurrentDirectory(), "src", "Assets");
			}
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.NotReachable; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public sealed class Screen
	{
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

		public static int width
		{
			get { return 1920; }
		}

		public static int height
		{
			get { return 1080; }
		}
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return Engine.DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return Engine.DeltaTime; }
		}

		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Input
	{
		internal static KeyCode ReleasedKey;
		internal static int ReleasedFrame = -1;

		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return key == ReleasedKey && Engine.FrameCount == ReleasedFrame;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}
	}
}
