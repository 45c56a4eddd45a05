// Stand-in for the Unity engine's player loop: Awake/Start/Update by name, coroutines, SendMessage,
// Instantiate's deep copy, end-of-frame destroys and scene loads. `Host` is the face a host program
// (example/ or a test) uses to build scenes, register prefabs, run frames and tap objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<string> OpenedURLs = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static bool LogToConsole = true;

		// Runs a builder, then awakes what it made, as a scene load does once its objects are wired.
		public static void Build(Action builder)
		{
			Engine.building++;
			try { builder(); }
			finally { Engine.building--; }
			if (Engine.building == 0)
			{
				foreach (GameObject go in Engine.objects.ToArray()) Engine.AwakeObject(go);
			}
		}

		public static void RegisterScene(string name, Action builder) { Engine.scenes[name] = builder; }

		// A prefab: kept outside the scene, never updated or found, only copied by Instantiate.
		public static void RegisterResource(string path, Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			if (go != null) go.Root().prefab = true;
			Engine.resources[path] = obj;
		}

		public static void Step() { Engine.Frame(); }
		public static void Step(int frames) { for (int i = 0; i < frames; i++) Engine.Frame(); }

		// A tap: OnClick to the object, as the UI camera sends it; a disabled collider catches none.
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy) return false;
			Collider collider = go.GetComponent<Collider>();
			if (collider != null && !collider.enabled) return false;
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			return true;
		}

		public static GameObject[] SceneObjects()
		{
			return Engine.objects.FindAll(o => !o.IsPrefab && !o.destroyed).ToArray();
		}

		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray()) Engine.DestroyNow(go);
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.pendingDestroy.Clear();
			Engine.scenes.Clear();
			Engine.resources.Clear();
			Engine.pendingLevel = null;
			Application.loadedLevelName = string.Empty;
			OpenedURLs.Clear();
			Errors.Clear();
			Time.frameCount = 0;
		}
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static int building;
		internal static bool inFrame;
		internal static string pendingLevel;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly object[] noArgs = new object[0];

		internal static void Frame()
		{
			inFrame = true;
			Time.frameCount++;
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in Live<MonoBehaviour>())
			{
				if (mb.started && Runs(mb)) Call(mb, "Update");
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				// What ran or started this frame goes on next frame.
				if (co.frame < Time.frameCount && Ready(co)) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (AudioSource source in Live<AudioSource>()) source.Tick(Time.deltaTime);
			inFrame = false;
			foreach (Object obj in pendingDestroy.ToArray()) DestroyNow(obj);
			pendingDestroy.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		static bool Runs(Behaviour b)
		{
			return b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.IsPrefab) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is T && !c.destroyed) list.Add((T)c);
				}
			}
			return list;
		}

		internal static Component Attach(GameObject go, Component c)
		{
			c.go = go;
			go.components.Add(c);
			if (building == 0 && go.activeInHierarchy && !go.IsPrefab) Awake(c);
			return c;
		}

		internal static void AwakeTree(GameObject go)
		{
			if (building > 0 || !go.activeInHierarchy || go.IsPrefab) return;
			AwakeObject(go);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void AwakeObject(GameObject go)
		{
			if (go.destroyed || !go.activeInHierarchy || go.IsPrefab) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
		}

		static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		// Finds a method by name on the type or a base type, private ones too.
		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		static bool Call(Component c, string name)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return false;
			Invoke(c, m, noArgs);
			return true;
		}

		// An exception in a script is logged and the frame goes on, as in the engine.
		static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(c, args);
				// Any method called here that returns an IEnumerator runs as a coroutine,
				// including Awake, Update and OnDestroy. Unity runs only Start of these as a
				// coroutine.
				if (result is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			int received = 0;
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = Find(c.GetType(), name);
					if (m == null) continue;
					received++;
					Invoke(c, m, m.GetParameters().Length == 0 ? noArgs : new object[] { value });
				}
			}
			if (received == 0 && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is WWW) return ((WWW)co.wait).WaitFrame();
			if (co.wait is Coroutine) return ((Coroutine)co.wait).done;
			// Any yielded value other than a WWW or a Coroutine resumes the coroutine on the next
			// frame, so a timed wait gives no delay here, unlike Unity's WaitForSeconds.
			return true;
		}

		// Runs the coroutine up to its next yield; a yielded IEnumerator runs nested.
		static void Advance(Coroutine co)
		{
			co.wait = null;
			co.frame = Time.frameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				co.wait = y;
				return;
			}
			co.done = true;
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (obj == null) return;
			if (now || !(obj is GameObject || obj is Component)) DestroyNow(obj);
			else pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c != null && c.go != null)
				{
					if (c.awoken) Call(c, "OnDestroy");
					c.go.components.Remove(c);
				}
				obj.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
			if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			objects.Remove(go);
			coroutines.RemoveAll(co => co.owner.go == go);
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame)
			{
				pendingLevel = name;
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parentTransform == null && !go.keep && !go.prefab) DestroyNow(go);
			}
			Application.loadedLevelName = name;
			Action builder;
			// A name with no registered builder leaves an empty scene and still sets
			// loadedLevelName, with no error. Unity instead reports that the level cannot be
			// loaded.
			if (scenes.TryGetValue(name, out builder)) Host.Build(builder);
		}

		// Instantiate: copies the tree, then points references into the original tree at the copies.
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject copy = CopyTree(source, map);
			building--;
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			AwakeTree(copy);
			Object result;
			return map.TryGetValue(original, out result) ? result : copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.selfActive = source.selfActive;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		// Serialized fields are copied: public or [SerializeField] ones of scripts, all state of
		// the engine's own components. Other private fields keep their initial values.
		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					// A public field marked System.NonSerialized is still copied here, while
					// Unity's Instantiate leaves it at its initial value.
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object value = f.GetValue(source);
					if (!engineType && value != null && !Serializable(value.GetType())) continue;
					f.SetValue(copy, Remap(value, map));
				}
			}
		}

		static bool Serializable(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type.IsValueType || type == typeof(string) || type.IsArray
				|| typeof(Object).IsAssignableFrom(type) || Attribute.IsDefined(type, typeof(SerializableAttribute))
				|| (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if ((object)obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && !(value is Array))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			// An instance of a [Serializable] class comes back as the same reference, so the
			// original and the copy share it. Unity's Instantiate gives the copy its own instance.
			return value;
		}
	}
}
