// The host's part of the engine stand-in (Unity itself is not to be had here): the scene's objects, the frame
// loop that sends each MonoBehaviour its messages, Instantiate's clone, Destroy, and trigger overlaps.
// Step runs one frame, Run repeats it, Reset empties the scene; the example and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly object NoReceiver = new object();
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();
		internal static readonly HashSet<Tuple<Collider, Collider>> ignoredPairs = new HashSet<Tuple<Collider, Collider>>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		// Unloads the scene as the engine does (OnDisable and OnDestroy), then empties time, input and assets.
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null) DestroyNow(go);
			scene.Clear();
			pendingDestroys.Clear();
			overlaps.Clear();
			ignoredPairs.Clear();
			Time.Reset();
			Input.Reset();
			GUI.keyboard = null;
			Resources.assets.Clear();
			Application.loadedLevelName = null;
		}

		public static void Run(float seconds, float deltaTime, bool realTime)
		{
			for (float t = 0f; t < seconds - 1e-6f; t += deltaTime)
			{
				Step(deltaTime);
				if (realTime) System.Threading.Thread.Sleep((int)(deltaTime * 1000f));
			}
		}

		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			CheckTriggers();
			List<MonoBehaviour> live = Behaviours(true);
			foreach (MonoBehaviour b in live)
			{
				if (b.started || !Live(b, true)) continue;
				b.started = true;
				IEnumerator routine = Call(b, "Start") as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			foreach (MonoBehaviour b in live)
				if (Live(b, true)) Call(b, "Update");
			foreach (MonoBehaviour b in Behaviours(false))
				if (Live(b, false)) b.StepCoroutines();
			foreach (MonoBehaviour b in Behaviours(true))
				if (Live(b, true) && b.started) Call(b, "LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once a frame for each behaviour here, while Unity calls it once for each
			// GUI event: for layout, for repaint and again for input.
			foreach (MonoBehaviour b in Behaviours(true))
			{
				if (!Live(b, true) || !b.started) continue;
				GUILayout.BeginArea();
				GUI.changed = false;
				Call(b, "OnGUI");
			}
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
			{
				if (d.Value > Time.time + 1e-5f) continue;
				pendingDestroys.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
		}

		static bool Live(MonoBehaviour b, bool needEnabled)
		{
			return b && b.gameObject.activeInHierarchy && (!needEnabled || b.enabled) && b.owner.components.Contains(b);
		}

		static List<MonoBehaviour> Behaviours(bool needEnabled)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && (!needEnabled || ((MonoBehaviour)c).enabled)) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Register(GameObject go) { scene.Add(go); }

		internal static GameObject[] SceneObjects()
		{
			return scene.FindAll(go => !go.destroyed && !go.isAsset).ToArray();
		}

		internal static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && b.owner.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (!go.activeSelf || go.isAsset) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				if (nowActive)
				{
					if (!b.awoken) Wake(b);
					else if (b.enabled) Call(b, "OnEnable");
				}
				else
				{
					if (b.enabled) Call(b, "OnDisable");
					b.StopAllCoroutines();
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) ActivationChanged(child.gameObject, nowActive);
		}

		internal static object Call(Component target, string name) { return Invoke(target, name, null, false); }

		// Finds the method by name on the component's class or its bases, any access, with no or one parameter.
		internal static object Invoke(Component target, string name, object value, bool withValue)
		{
			MethodInfo[] found = Methods(target.GetType(), name);
			if (found.Length == 0) return NoReceiver;
			MethodInfo m = Array.Find(found, x => x.GetParameters().Length == (value != null || withValue ? 1 : 0)) ?? found[0];
			object[] args = new object[0];
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type type = ps[0].ParameterType;
				object arg = value;
				if (arg == null && type.IsValueType) arg = Activator.CreateInstance(type);
				else if (arg != null && !type.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, type);
				args = new object[] { arg };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			found = list.ToArray();
			methods[key] = found;
			return found;
		}

		internal static void ScheduleDestroy(Object obj, float time)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, time));
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				scene.Remove(go);
			}
			else if (obj is Component) DestroyComponent((Component)obj);
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (b.enabled && b.owner.activeInHierarchy) Call(b, "OnDisable");
				b.StopAllCoroutines();
				Call(b, "OnDestroy");
			}
			if (!(c is Transform)) c.owner.components.Remove(c);
			c.destroyed = true;
		}

		// Instantiate: copies the object and its children with their components; fields that point into the
		// original are pointed at the copy's own parts.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			WakeTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.owner = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parentSet(copy.transform);
			}
			return copy;
		}

		static void WakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) WakeTree(child.gameObject);
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledSet(((Behaviour)from).enabled);
			// All instance fields are copied here, private and non-serialized ones too, except
			// readonly and delegate fields. Unity's Instantiate copies only serialized fields, so
			// its clone's other fields keep what their initializers give.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				if (map.TryGetValue(obj, out mapped)) return mapped;
				// A Material that lies outside the copied tree gets a copy of its own here, while
				// Unity's Instantiate leaves such a reference on the same material.
				return obj is Material ? ((Material)obj).Copy() : obj;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// Triggers: when two colliders, one of them a trigger, start to overlap, both objects get OnTriggerEnter.
		static void CheckTriggers()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider) colliders.Add((Collider)c);
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (ignoredPairs.Contains(Tuple.Create(a, b)) || ignoredPairs.Contains(Tuple.Create(b, a))) continue;
					// Only the two transform positions and the radius sum are compared, with no
					// centre offset or scale. Unity also needs a Rigidbody on one side of the pair
					// and sends OnTriggerStay and OnTriggerExit, neither of which is ever sent
					// here.
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (overlaps.Contains(pair)) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			overlaps.Clear();
			overlaps.UnionWith(now);
		}
	}
}
