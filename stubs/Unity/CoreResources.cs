// Stands in for the Unity engine's serialization: Resources.Load of the JSON assets in the output
// folder's Resources/, the blank scene's wiring of unset serialized fields before Awake (fields named
// for a prefab hold an asset, as sprites do, and stay unset), and the field copying Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<string, object> cache = new Dictionary<string, object>();

		/// <summary>
		/// The cast throws when the asset found for this path is not a T, for example one already
		/// cached under the same path as another type, whereas Unity's Resources.Load&lt;T&gt;
		/// gives null in that case.
		/// </summary>
		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type type)
		{
			if (cache.TryGetValue(path, out var cached)) return (Object)cached;
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			if (type == typeof(TextAsset)) return (Object)(cache[path] = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) });
			using var doc = JsonDocument.Parse(File.ReadAllText(file));
			var asset = ScriptableObject.CreateInstance(TypeOf(doc.RootElement, type));
			asset.name = Path.GetFileName(path);
			cache[path] = asset;
			Fill(asset, doc.RootElement);
			return asset;
		}

		// the concrete type of an abstract one lives beside it
		static Type TypeOf(JsonElement e, Type declared) =>
			e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out var n) ? declared.Assembly.GetType(n.GetString(), true) : declared;

		static object Fill(object target, JsonElement e)
		{
			var type = target.GetType();
			foreach (var p in e.EnumerateObject())
			{
				if (p.Name == "$type") continue;
				if (Blank.FindField(type, p.Name) is FieldInfo f) f.SetValue(target, Read(p.Value, f.FieldType));
				else Debug.LogWarning($"Resources: {type.Name} has no field {p.Name}");
			}
			return target;
		}

		static object Read(JsonElement e, Type t)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(string)) return e.GetString();
			if (t.IsEnum) return Enum.Parse(t, e.GetString());
			if (t == typeof(bool)) return e.GetBoolean();
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t.IsArray)
			{
				var items = e.EnumerateArray().Select(x => Read(x, t.GetElementType())).ToArray();
				var a = Array.CreateInstance(t.GetElementType(), items.Length);
				Array.Copy(items, a, items.Length);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var x in e.EnumerateArray()) list.Add(Read(x, t.GetGenericArguments()[0]));
				return list;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(t))
				return e.ValueKind == JsonValueKind.String ? Load(e.GetString(), t) : Fill(ScriptableObject.CreateInstance(TypeOf(e, t)), e);
			if (typeof(Object).IsAssignableFrom(t))
			{
				var name = e.GetString();
				var key = t.FullName + ":" + name;
				if (!cache.TryGetValue(key, out var asset))
				{
					if (t == typeof(GameObject)) asset = GameObject.Asset(name);
					else if (typeof(Component).IsAssignableFrom(t)) asset = GameObject.Asset(name).AddComponent(t);
					else ((Object)(asset = Blank.New(t))).name = name;
					cache[key] = asset;
				}
				return asset;
			}
			return Fill(Blank.New(TypeOf(e, t)), e);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	internal static class Blank
	{
		static int depth;

		internal static object New(Type t) =>
			t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

		internal static FieldInfo FindField(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
				if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
			return null;
		}

		static IEnumerable<FieldInfo> Fields(Type t, bool serializedOnly)
		{
			for (; t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!serializedOnly || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))))
						yield return f;
		}

		static bool IsPlain(Type t) =>
			t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
			&& !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

		static bool IsSerializable(Type t) =>
			t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsPlain(t)
			|| (t.IsArray && IsSerializable(t.GetElementType()))
			|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]));

		internal static void Wire(MonoBehaviour mb)
		{
			if (depth > 4) return;
			depth++;
			try { WireFields(mb, mb.gameObject, 0); }
			finally { depth--; }
		}

		static void WireFields(object target, GameObject owner, int level)
		{
			foreach (var f in Fields(target.GetType(), true))
			{
				if (f.GetValue(target) != null || f.Name.Contains("prefab", StringComparison.OrdinalIgnoreCase)) continue;
				var t = f.FieldType;
				object v = null;
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
				else if (t == typeof(GameObject)) v = Child(owner, f.Name);
				else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInstanceOfType(target)) v = Child(owner, f.Name).AddComponent(t);
				else if (IsPlain(t) && level < 4) WireFields(v = New(t), owner, level + 1);
				if (v != null) f.SetValue(target, v);
			}
		}

		static GameObject Child(GameObject owner, string name)
		{
			var g = new GameObject(name);
			g.transform.SetParent(owner.transform, false);
			return g;
		}

		internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Transform ft)
			{
				var tt = (Transform)to;
				tt.localPosition = ft.localPosition;
				tt.localRotation = ft.localRotation;
				tt.localScale = ft.localScale;
				return;
			}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			bool mono = from is MonoBehaviour;
			foreach (var f in Fields(from.GetType(), mono))
				if (!mono || IsSerializable(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				// A null field stays null in the copy, whereas Unity's serializer turns a null
				// string, array, list or serializable class field into an empty one.
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
					return array;
				case IList l when l.GetType().IsGenericType && l.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var list = (IList)Activator.CreateInstance(l.GetType());
					foreach (var x in l) list.Add(Copy(x, map));
					return list;
			}
			// A reference of a type the serializer does not handle, found inside a serializable
			// class, is shared with the original here, while Unity's Instantiate leaves such a
			// field as the new object's constructor set it.
			if (!IsPlain(v.GetType())) return v;
			var copy = New(v.GetType());
			foreach (var f in Fields(v.GetType(), true)) f.SetValue(copy, Copy(f.GetValue(v), map));
			return copy;
		}
	}
}
