// Stand-in for the engine's Time, Screen, Input, Debug, PlayerPrefs, Resources, ScriptableObject and
// attributes. Input, the screen size, the saved-preferences file, the resource folder and
// prefabs are set by the host through EngineHost, Screen.SetResolution, PlayerPrefs.FilePath and
// Resources.Register.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public enum SystemLanguage
	{
		Japanese,
		English,
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed starting sizes until SetResolution is called, unlike Unity, which reports the real
		/// screen or window size.
		/// </summary>
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;

		/// <summary>
		/// The new size applies at once and fullscreen is ignored, whereas Unity makes the switch
		/// only after the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	//---------------------------------------------------------------
	/// <summary>
	/// This frame's touches and released keys, as EngineHost laid them; there is no mouse.
	/// </summary>
	//---------------------------------------------------------------
	public static class Input
	{
		internal static Touch[] s_Touches = new Touch[0];
		internal static HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return s_Touches; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		/// <summary>
		/// Fixed values: the mouse is always at zero and no button ever reads as held, pressed or
		/// released, whereas Unity reports the real pointer.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	//---------------------------------------------------------------
	/// <summary>
	/// Int values kept by key; Save writes them to FilePath, and setting FilePath reads it back.
	/// </summary>
	//---------------------------------------------------------------
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> s_Values = new Dictionary<string, int>();
		private static string s_FilePath;

		public static string FilePath
		{
			get { return s_FilePath; }
			set
			{
				s_FilePath = value;
				s_Values.Clear();
				if (File.Exists(value))
				{
					foreach (string line in File.ReadAllLines(value))
					{
						string[] pair = line.Split('\t');
						s_Values[pair[0]] = int.Parse(pair[1]);
					}
				}
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return s_Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			s_Values[key] = value;
		}

		public static void Save()
		{
			if (s_FilePath == null)
			{
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in s_Values)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(s_FilePath, lines);
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	//---------------------------------------------------------------
	/// <summary>
	/// Loads assets by path: objects the host registered (prefabs), or files below Root: a
	/// ScriptableObject from "path.json" (its serialized fields by name), a TextAsset from any
	/// other file named path.
	/// </summary>
	//---------------------------------------------------------------
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void Register(string path, Object asset)
		{
			s_Assets[path] = asset;
		}

		internal static void Clear()
		{
			s_Assets.Clear();
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!s_Assets.TryGetValue(path, out asset))
			{
				asset = LoadFile(path, systemTypeInstance);
				if (asset == null)
				{
					return null;
				}
				s_Assets[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		private static Object LoadFile(string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(dir))
			{
				if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(path))
				{
					continue;
				}
				Object asset;
				if (typeof(ScriptableObject).IsAssignableFrom(type))
				{
					asset = (Object)Activator.CreateInstance(type, true);
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
					{
						Serialization.Populate(asset, doc.RootElement);
					}
				}
				else
				{
					TextAsset text = new TextAsset();
					text.text = File.ReadAllText(file);
					asset = text;
				}
				asset.name = Path.GetFileName(path);
				return asset;
			}
			return null;
		}
	}
}
