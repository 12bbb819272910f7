// Stands in for the Unity engine's services: Debug, PlayerPrefs, Screen, Application (its non-scene
// part), the script attributes, Social, AndroidJavaClass/AndroidJavaObject and the image effects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string level, object message) => Console.WriteLine($"[{level}] {message}");
		public static void Log(object message) => Write("Log", message);
		public static void LogWarning(object message, Object context = null) => Write("Warning", message);
		public static void LogError(object message) => Write("Error", message);
		public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string file;

		internal static void Load(string folder)
		{
			file = Path.Combine(folder, "PlayerPrefs.json");
			store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		public static void Save()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(store));
		}

		public static bool HasKey(string key) => store.ints.ContainsKey(key) || store.strings.ContainsKey(key);
		public static void DeleteKey(string key) { store.ints.Remove(key); store.strings.Remove(key); }
		public static void DeleteAll() => store = new Store();
		public static int GetInt(string key, int defaultValue = 0) => store.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => store.strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) { DeleteKey(key); store.ints[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); store.strings[key] = value; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		internal static void SetSize(int w, int h) { width = w; height = h; }
		public static void SetResolution(int w, int h, bool fullscreen) => SetSize(w, h);
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static partial class Application
	{
		public static string persistentDataPath { get; internal set; }
		// the program's folder, as a player's data folder, without a closing separator
		public static string dataPath => Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
		public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
		/// <summary>
		/// Always LinuxPlayer in this stub, whatever machine runs it, where Unity reports the
		/// platform the player is actually running on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isPlaying => true;
		/// <summary>
		/// Only logs the address here; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type[] types;
		public RequireComponent(params Type[] types) { this.types = types; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	public static class Social
	{
		/// <summary>
		/// Calls back at once with no achievements in this stub, where Unity asks the active social
		/// platform and calls back when that answer arrives.
		/// </summary>
		public static void LoadAchievements(Action<IAchievement[]> callback) => callback(new IAchievement[0]);
	}

	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string method, params object[] args) => Debug.Log($"Java {className}.{method}({string.Join(", ", args)})");
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T CallStatic<T>(string method, params object[] args)
		{
			Debug.Log($"Java static {className}.{method}({string.Join(", ", args)})");
			// Logs the call and returns the default of T in this stub, where Unity calls the
			// static Java method and returns its result.
			return default;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
	}
}

namespace UnityEngine.Analytics
{
	internal class Placeholder { }
}

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : UnityEngine.MonoBehaviour
	{
		public float bloomIntensity = 0.5f;
	}

	public class BloomOptimized : UnityEngine.MonoBehaviour { }
}
