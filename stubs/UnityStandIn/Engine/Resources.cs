// Stand-in for Unity's UnityEngine.Resources: loads assets from PlayerLoop.ResourcesPath; prefabs are JSON placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		// <ResourcesPath>/<path>.<ext>; null when there is no such asset.
		public static Object Load(string path)
		{
			Object o;
			if (cache.TryGetValue(path, out o) && o != null) return o;
			o = null;
			string full = Path.Combine(PlayerLoop.ResourcesPath, path);
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir))
					if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase) && (o = FromFile(f)) != null) break;
			if (o != null) cache[path] = o;
			return o;
		}

		/// <summary>
		/// This does nothing here; Unity unloads assets that are no longer referenced and returns
		/// an AsyncOperation for that work.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		internal static void Clear() { cache.Clear(); }

		static Object FromFile(string file)
		{
			Object o;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".prefab": o = Prefab(File.ReadAllText(file)); break;
				case ".txt": case ".json": case ".sql": case ".bytes": o = new TextAsset(File.ReadAllBytes(file)); break;
				case ".png": o = Texture2D.FromPng(File.ReadAllBytes(file)); break;
				case ".anim": o = AnimationClip.FromJson(File.ReadAllText(file)); break;
				// Audio files give an empty AudioClip without reading the file; Unity decodes the
				// audio data into the clip.
				case ".wav": case ".ogg": case ".mp3": o = new AudioClip(); break;
				// Any other extension, such as .jpg, loads nothing here, though Unity imports such
				// files as textures.
				default: return null;
			}
			if (o != null) o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}

		// A prefab placeholder: a template tree, not in the scene, until Instantiate clones it.
		// Fields are set by "Type.field" (field or property); "GameObject.activeSelf" sets activity;
		// a name for a Material (with the default shader) or Mesh field makes a blank one of that name.
		internal static GameObject Prefab(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
			{
				GameObject root = Build(doc.RootElement, "prefab", null);
				SetFields(doc.RootElement, root, root);
				return root;
			}
		}

		static GameObject Build(JsonElement e, string name, GameObject parent)
		{
			GameObject go = new GameObject(name, false);
			if ((object)parent != null) go.transform.SetParent(parent.transform, false);
			JsonElement v;
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					Type t = FindType(c.GetString());
					if (t != typeof(Transform)) go.AddRaw(t);
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonProperty p in v.EnumerateObject()) Build(p.Value, p.Name, go);
			return go;
		}

		static void SetFields(JsonElement e, GameObject go, GameObject root)
		{
			JsonElement v;
			if (e.TryGetProperty("fields", out v))
				foreach (JsonProperty p in v.EnumerateObject())
				{
					int dot = p.Name.LastIndexOf('.');
					Type t = FindType(p.Name.Substring(0, dot));
					if (t == typeof(GameObject) && p.Name.EndsWith(".activeSelf")) { go.SetActiveRaw(p.Value.GetBoolean()); continue; }
					object target = t == typeof(GameObject) ? go : (object)go.GetComponent(t);
					if (target == null) throw new InvalidDataException("prefab: no " + t.Name + " on " + go.name);
					Set(target, p.Name.Substring(dot + 1), p.Value, root);
				}
			if (e.TryGetProperty("children", out v))
			{
				int i = 0;
				foreach (JsonProperty p in v.EnumerateObject()) SetFields(p.Value, go.transform.children[i++].go, root);
			}
		}

		static void Set(object target, string member, JsonElement value, GameObject root)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, all);
				if (f != null) { f.SetValue(target, Value(value, f.FieldType, root)); return; }
				foreach (PropertyInfo p in t.GetProperties(all))
					if (p.Name == member && p.CanWrite) { p.SetValue(target, Value(value, p.PropertyType, root)); return; }
			}
			throw new InvalidDataException("prefab: no field " + member + " in " + target.GetType().Name);
		}

		static object Value(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(Vector3)) return new Vector3(Num(v, 0), Num(v, 1), Num(v, 2));
			if (t == typeof(Vector2)) return new Vector2(Num(v, 0), Num(v, 1));
			if (t == typeof(Color)) return new Color(Num(v, 0), Num(v, 1), Num(v, 2), v.GetArrayLength() > 3 ? Num(v, 3) : 1f);
			if (t == typeof(Material)) { Material m = new Material(Shader.Find("Diffuse")); m.name = v.GetString(); return m; }
			if (t == typeof(Mesh)) { Mesh m = new Mesh(); m.name = v.GetString(); return m; }
			if (v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("#") && (typeof(Object).IsAssignableFrom(t) || t.IsInterface))
				return Ref(v.GetString(), t, root);
			Type list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (t.IsArray || list != null)
			{
				Type et = list ?? t.GetElementType();
				List<object> items = new List<object>();
				if (v.ValueKind == JsonValueKind.Array) foreach (JsonElement x in v.EnumerateArray()) items.Add(Value(x, et, root));
				else items.Add(Value(v, et, root));
				IList result = list != null ? (IList)Activator.CreateInstance(t) : Array.CreateInstance(et, items.Count);
				for (int i = 0; i < items.Count; i++)
					if (list != null) result.Add(items[i]); else result[i] = items[i];
				return result;
			}
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) return v.GetBoolean();
			if (v.ValueKind == JsonValueKind.Number) return Convert.ChangeType(v.GetDouble(), t == typeof(object) ? typeof(double) : t, CultureInfo.InvariantCulture);
			return Convert.ChangeType(v.GetString(), t, CultureInfo.InvariantCulture);
		}

		static float Num(JsonElement v, int i) { return v.GetArrayLength() > i ? v[i].GetSingle() : 0f; }

		// "#" is the root, "#a/b" the object at that path; given as the field's type.
		static object Ref(string path, Type t, GameObject root)
		{
			string p = path.Substring(1).Trim('/');
			Transform tr = p.Length == 0 ? root.transform : root.transform.Find(p);
			if ((object)tr == null) throw new InvalidDataException("prefab: no object " + path);
			if (t == typeof(GameObject) || t == typeof(Object)) return tr.go;
			Component c = tr.go.GetComponent(t);
			if ((object)c == null) throw new InvalidDataException("prefab: no " + t.Name + " on " + path);
			return c;
		}

		// A component type (or GameObject) by name, in any loaded assembly and namespace.
		static Type FindType(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			for (int pass = 0; pass < 2 && found == null; pass++)
			{
				if (pass == 1) LoadReferencedAssemblies();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
					foreach (Type t in ts)
						if (t != null && (t.FullName == name || t.Name == name) && (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)))
						{
							found = t;
							if (t.FullName == name) break;
						}
					if (found != null && found.FullName == name) break;
				}
			}
			if (found == null) throw new InvalidDataException("prefab: no component type " + name);
			types[name] = found;
			return found;
		}

		static void LoadReferencedAssemblies()
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (AssemblyName n in a.GetReferencedAssemblies())
					try { Assembly.Load(n); } catch (Exception) { }
		}
	}
}
