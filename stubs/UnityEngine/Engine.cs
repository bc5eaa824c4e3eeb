// Stand-in for the Unity engine (UnityEngine): the frame loop that a host runs, one frame per Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Builds the named scene's objects; called by LoadScene and at the end of a frame that asked for a level.
		public static Action<string> SceneBuilder;

		// What scripts threw: logged, and the frame went on.
		public static readonly List<string> Exceptions = new List<string>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;

		internal static string PendingLevel;

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
		}

		public static void MakePrefab(GameObject go)
		{
			go.transform.root.gameObject.isPrefab = true;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in new List<GameObject>(objects))
			{
				if (!go.transform.root.gameObject.keptOnLoad)
				{
					DestroyNow(go);
				}
			}
			PendingLevel = null;
			Application.loadedLevelName = name;
			building = true;
			try
			{
				SceneBuilder?.Invoke(name);
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in new List<GameObject>(objects))
			{
				AwakeHierarchy(go);
			}
		}

		// Everything goes, kept objects too; time and input start again.
		public static void Reset()
		{
			foreach (GameObject go in new List<GameObject>(objects))
			{
				DestroyNow(go);
			}
			destroyQueue.Clear();
			invocations.Clear();
			routines.Clear();
			touching.Clear();
			Exceptions.Clear();
			PendingLevel = null;
			Application.loadedLevelName = "";
			Time.time = 0f;
			Time.deltaTime = 0f;
			Input.Reset();
			AudioListener.volume = 1f;
		}

		/// <summary>
		/// Unlike Unity, the frame itself sends only Start, Update, OnTriggerEnter2D, due Invoke
		/// calls and coroutine steps; FixedUpdate, LateUpdate, OnEnable, OnDisable and OnDestroy
		/// are never called.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame(deltaTime);

			foreach (MonoBehaviour script in RunningScripts())
			{
				StartOnce(script);
			}
			Triggers();
			foreach (MonoBehaviour script in RunningScripts())
			{
				if (Running(script))
				{
					StartOnce(script);
					Call(script, "Update");
				}
			}
			RunInvocations();
			RunRoutines();
			foreach (Object obj in new List<Object>(destroyQueue))
			{
				DestroyNow(obj);
			}
			destroyQueue.Clear();
			if (PendingLevel != null)
			{
				LoadScene(PendingLevel);
			}
		}

		// The app loses or gets the focus: each running script hears OnApplicationFocus.
		public static void Focus(bool focus)
		{
			foreach (MonoBehaviour script in RunningScripts())
			{
				Call(script, "OnApplicationFocus", focus);
			}
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		static bool InScene(GameObject go)
		{
			return !go.destroyed && !go.transform.root.gameObject.isPrefab;
		}

		static bool Running(MonoBehaviour script)
		{
			return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy && InScene(script.gameObject);
		}

		static List<MonoBehaviour> RunningScripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				if (InScene(go) && go.activeInHierarchy)
				{
					foreach (Component component in go.components)
					{
						if (component is MonoBehaviour script && Running(script))
						{
							scripts.Add(script);
						}
					}
				}
			}
			return scripts;
		}

		internal static IEnumerable<T> FindAll<T>() where T : Object
		{
			foreach (GameObject go in new List<GameObject>(objects))
			{
				if (!InScene(go) || !go.activeInHierarchy)
				{
					continue;
				}
				if (go is T found)
				{
					yield return found;
				}
				foreach (Component component in new List<Component>(go.components))
				{
					if (component is T match && !component.destroyed)
					{
						yield return match;
					}
				}
			}
		}

		#region Awake and Start

		internal static void AwakeOnAdd(Component component)
		{
			if (!building && component is MonoBehaviour && component.gameObject.activeInHierarchy && InScene(component.gameObject))
			{
				AwakeHierarchy(component.gameObject);
			}
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (building || !go.activeInHierarchy || !InScene(go))
			{
				return;
			}
			foreach (Component component in new List<Component>(go.components))
			{
				if (component is MonoBehaviour script && !script.awoken && !script.destroyed)
				{
					script.awoken = true;
					Call(script, "Awake");
				}
			}
			foreach (Transform child in go.transform)
			{
				AwakeHierarchy(child.gameObject);
			}
		}

		static void StartOnce(MonoBehaviour script)
		{
			if (!script.started)
			{
				script.started = true;
				Call(script, "Start");
			}
		}

		#endregion

		#region Messages

		// The most derived method of that name, private ones too, as Unity finds it.
		static MethodInfo Find(Type type, string name, int parameterCount)
		{
			var key = (type, name, parameterCount);
			if (methods.TryGetValue(key, out MethodInfo cached))
			{
				return cached;
			}
			MethodInfo found = null;
			for (Type current = type; found == null && current != null && current != typeof(MonoBehaviour); current = current.BaseType)
			{
				foreach (MethodInfo method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && method.GetParameters().Length == parameterCount)
					{
						found = method;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		static bool Call(MonoBehaviour script, string name, params object[] args)
		{
			MethodInfo method = Find(script.GetType(), name, args.Length);
			if (method == null)
			{
				return false;
			}
			try
			{
				object result = method.Invoke(script, args);
				if (result is IEnumerator routine)
				{
					StartCoroutine(script, routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Exception cause = e.InnerException ?? e;
				string line = string.Format("{0}: {1} in {2}.{3}", cause.GetType().Name, cause.Message, script.GetType().Name, name);
				Exceptions.Add(line);
				Debug.Log(line);
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string methodName)
		{
			bool received = false;
			foreach (Component component in new List<Component>(go.components))
			{
				if (component is MonoBehaviour script && !script.destroyed)
				{
					received |= Call(script, methodName);
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal static void Invoke(MonoBehaviour script, string methodName, float delay)
		{
			invocations.Add(new Invocation { target = script, method = methodName, time = Time.time + delay });
		}

		static void RunInvocations()
		{
			foreach (Invocation invocation in new List<Invocation>(invocations))
			{
				if (invocation.time <= Time.time + 1e-4f)
				{
					invocations.Remove(invocation);
					if (!invocation.target.destroyed)
					{
						Call(invocation.target, invocation.method);
					}
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour script, IEnumerator body)
		{
			Routine routine = new Routine { owner = script, body = body };
			if (Advance(routine))
			{
				routines.Add(routine);
			}
			return new Coroutine();
		}

		// Runs the routine to its next yield; false once it has ended.
		static bool Advance(Routine routine)
		{
			try
			{
				return routine.body.MoveNext();
			}
			catch (Exception e)
			{
				string line = string.Format("{0}: {1} in a coroutine of {2}", e.GetType().Name, e.Message, routine.owner.GetType().Name);
				Exceptions.Add(line);
				Debug.Log(line);
				return false;
			}
		}

		static void RunRoutines()
		{
			foreach (Routine routine in new List<Routine>(routines))
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
					continue;
				}
				// Only a WWW is waited on. Any other yielded value, WaitForSeconds or a nested
				// coroutine included, resumes the routine on the next Step, where Unity would wait
				// for it.
				if (routine.body.Current is WWW request)
				{
					request.WaitUntilDone();
				}
				if (!Advance(routine))
				{
					routines.Remove(routine);
				}
			}
		}

		#endregion

		#region Triggers

		/// <summary>
		/// Unlike Unity, any two enabled box or circle colliders on different objects that overlap
		/// count, whether or not either is a trigger or has a Rigidbody2D. Other collider shapes
		/// never overlap here. Only the entering is sent, with no OnTriggerStay2D or
		/// OnTriggerExit2D, and overlap is tested once per Step on current positions.
		/// </summary>
		static void Triggers()
		{
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (Collider2D collider in FindAll<Collider2D>())
			{
				if (collider.enabled)
				{
					colliders.Add(collider);
				}
			}
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(Collider2D, Collider2D)> entering = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Overlap(a, b))
					{
						continue;
					}
					var pair = (a.GetInstanceID(), b.GetInstanceID());
					now.Add(pair);
					if (!touching.Contains(pair))
					{
						entering.Add((a, b));
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
			foreach (var (a, b) in entering)
			{
				SendTrigger(a, b);
				SendTrigger(b, a);
			}
		}

		static void SendTrigger(Collider2D receiver, Collider2D other)
		{
			foreach (Component component in new List<Component>(receiver.gameObject.components))
			{
				if (component is MonoBehaviour script && !script.destroyed)
				{
					Call(script, "OnTriggerEnter2D", other);
				}
			}
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D circleA && b is CircleCollider2D circleB)
			{
				return Vector2.Distance(circleA.Center, circleB.Center) < circleA.WorldRadius + circleB.WorldRadius;
			}
			if (a is BoxCollider2D boxA && b is BoxCollider2D boxB)
			{
				Vector2 halfA = boxA.HalfSize, halfB = boxB.HalfSize;
				Vector2 distance = boxA.Center - boxB.Center;
				return Math.Abs(distance.x) < halfA.x + halfB.x && Math.Abs(distance.y) < halfA.y + halfB.y;
			}
			BoxCollider2D box = a as BoxCollider2D ?? b as BoxCollider2D;
			CircleCollider2D circle = a as CircleCollider2D ?? b as CircleCollider2D;
			if (box == null || circle == null)
			{
				return false;
			}
			Vector2 half = box.HalfSize, boxCenter = box.Center, circleCenter = circle.Center;
			Vector2 closest = new Vector2(
				Mathf.Clamp(circleCenter.x, boxCenter.x - half.x, boxCenter.x + half.x),
				Mathf.Clamp(circleCenter.y, boxCenter.y - half.y, boxCenter.y + half.y));
			return Vector2.Distance(closest, circleCenter) < circle.WorldRadius;
		}

		#endregion

		#region Instantiate and Destroy

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject copy = Copy(source, null, copies, pairs);
			foreach (var (from, to) in pairs)
			{
				CopyFields(from, to, copies);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.lossyScale;
			AwakeHierarchy(copy);
			return copies[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.selfActive = source.selfActive;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			if (parent != null)
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRotation = source.transform.localRotation;
				copy.transform.localScale = source.transform.localScale;
			}
			foreach (Component component in source.components)
			{
				if (!(component is Transform) && !component.destroyed)
				{
					Component added = copy.Attach(component.GetType());
					copies[component] = added;
					pairs.Add((component, added));
				}
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, copies, pairs);
			}
			return copy;
		}

		// A script's public fields are copied, as Unity serializes them; references into the copied object lead to the copies.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
		{
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
			{
				if (type == typeof(MonoBehaviour))
				{
					continue;
				}
				// Unlike Unity's serialization, private [SerializeField] fields of scripts are
				// skipped and public [NonSerialized] ones are copied. A List field is shared with
				// the original rather than duplicated, because only arrays get fresh copies in
				// Remap.
				bool script = typeof(MonoBehaviour).IsAssignableFrom(type);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A read-only field (such as an Animator's parameters) is the copy's own, made when it was created.
					if ((script && !field.IsPublic) || field.IsInitOnly)
					{
						continue;
					}
					field.SetValue(to, Remap(field.GetValue(from), copies));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object reference)
			{
				return copies.TryGetValue(reference, out Object copy) ? copy : reference;
			}
			if (value is Array array)
			{
				Array copied = (Array)array.Clone();
				for (int i = 0; i < copied.Length; i++)
				{
					copied.SetValue(Remap(copied.GetValue(i), copies), i);
				}
				return copied;
			}
			return value;
		}

		internal static void Destroy(Object obj, bool immediate)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
			{
				return;
			}
			if (immediate)
			{
				DestroyNow(obj);
			}
			else if (!destroyQueue.Contains(obj))
			{
				destroyQueue.Add(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform)
				{
					DestroyNow(child.gameObject);
				}
				go.transform.parent?.children.Remove(go.transform);
				foreach (Component component in go.components)
				{
					component.destroyed = true;
				}
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component component && !(component is Transform))
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		#endregion
	}
}
