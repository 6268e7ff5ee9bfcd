// The host's side of the engine stand-in: the player loop, scene loading, the phone's input, the
// physics engine's contact reports and the GUI record of the last frame. The example program and
// the tests drive the game through this class; the game's scripts never see it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<MonoBehaviour> awakeQueue;
		internal static string pendingLevel;

		/// <summary>Exceptions thrown by the scripts; each is also logged, and the frame goes on.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Clears every object, scene and setting, and starts a new run of the player.</summary>
		public static void Reset(int screenWidth, int screenHeight, string prefsFile, string logFile)
		{
			objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); scenes.Clear(); Exceptions.Clear();
			awakeQueue = null; pendingLevel = null;
			Screen.width = screenWidth; Screen.height = screenHeight;
			SystemInfo.deviceModel = screenWidth == 480 ? "iPhone" : "iPad";
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Application.loadedLevelName = string.Empty;
			RenderSettings.skybox = null;
			Debug.Open(logFile);
			PlayerPrefs.Open(prefsFile);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Builds a scene at once, as the player does with the first one.</summary>
		public static void LoadFirstScene(string name) { LoadScene(name); DestroyQueued(); }

		/// <summary>Takes a built object out of the scene, so that it serves only as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren(typeof(Transform)))
			{
				t.gameObject.live = false;
				objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components)
					if (c is MonoBehaviour mb) { behaviours.Remove(mb); awakeQueue?.Remove(mb); }
			}
			return go;
		}

		/// <summary>Runs one frame: Start, Update, invokes and coroutines, LateUpdate, OnGUI, then the end of the frame.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour b = behaviours[i];
				if (!b.started && b.enabled && !b.gameObject.destroyed) { b.started = true; Send(b, "Start"); }
			}
			foreach (MonoBehaviour b in Running()) Send(b, "Update");
			foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.gameObject.destroyed) b.RunTimers();
			foreach (MonoBehaviour b in Running()) Send(b, "LateUpdate");
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Running()) Send(b, "OnGUI");
			GUI.EndFrame();
			DestroyQueued();
			if (pendingLevel != null) { LoadScene(pendingLevel); DestroyQueued(); }
			Input.EndFrame();
			Debug.Flush();
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>A tap at x, y (GUI coordinates, top left 0 0) in the next frame.</summary>
		public static void Tap(float x, float y) { Input.tap = new Vector2(x, y); }
		/// <summary>A touch held at x, y from the next frame on, until Release.</summary>
		public static void Hold(float x, float y) { Input.held = new Vector2(x, y); Input.heldFrames = 0; }
		public static void Release() { Input.held = null; }
		/// <summary>That key is down in the next frame.</summary>
		public static void Key(KeyCode key) { Input.keys.Add(key); }
		public static void Tilt(float y) { Input.acceleration = new Vector3(0, y, 0); }
		public static void Axis(float value) { Input.horizontal = value; }

		/// <summary>
		/// The physics engine's report that the objects named a and b touch: kind is enter, stay or
		/// exit for triggers, collide or uncollide for collisions. Returns what is wrong, or null.
		/// </summary>
		public static string Contact(string kind, string a, string b)
		{
			GameObject first = GameObject.Find(a), second = GameObject.Find(b);
			if (!first || !second) return "no object named " + (first ? b : a);
			Collider firstCollider = ColliderOf(first), secondCollider = ColliderOf(second);
			if (!firstCollider || !secondCollider) return (firstCollider ? b : a) + " has no collider";
			string message;
			switch (kind)
			{
				case "enter": message = "OnTriggerEnter"; break;
				case "stay": message = "OnTriggerStay"; break;
				case "exit": message = "OnTriggerExit"; break;
				case "collide": message = "OnCollisionEnter"; break;
				case "uncollide": message = "OnCollisionExit"; break;
				default: return "unknown contact " + kind;
			}
			bool collision = kind == "collide" || kind == "uncollide";
			foreach (var (self, other, own, its) in new[] { (first, second, firstCollider, secondCollider), (second, first, secondCollider, firstCollider) })
			{
				object argument = collision ? new Collision(its, own) : (object)its;
				foreach (Component c in self.components.ToArray())
					if (c is MonoBehaviour mb && !self.destroyed) Send(mb, message, argument);
			}
			return null;
		}

		static Collider ColliderOf(GameObject go)
		{
			return (Collider)go.components.Find(c => c.GetType() == typeof(Collider)) ?? go.GetComponent<Collider>();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.enabled && !b.gameObject.destroyed) yield return b;
		}

		internal static void Register(Component c) { if (c is MonoBehaviour mb) behaviours.Add(mb); }

		/// <summary>
		/// A component saved in a scene or a prefab comes back as Unity's serializer leaves it: its
		/// public arrays and strings that were never set are empty rather than null.
		/// </summary>
		internal static void Deserialize(Component c)
		{
			if (awakeQueue == null || !(c is MonoBehaviour)) return;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(c, string.Empty);
					else if (f.FieldType.IsArray) f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
		}

		internal static void Awake(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (awakeQueue != null) { awakeQueue.Add(mb); return; }
			mb.awoken = true;
			Send(mb, "Awake");
		}

		internal static void Activate(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren(typeof(Transform)))
				foreach (Component c in t.gameObject.components.ToArray()) Awake(c);
		}

		static void LoadScene(string name)
		{
			pendingLevel = null;
			if (!scenes.TryGetValue(name, out Action build)) { Report(new ArgumentException("Level '" + name + "' is not in the build")); return; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) DestroyNow(go);
			awakeQueue = new List<MonoBehaviour>();
			try { build(); }
			catch (Exception e) { Report(e); }
			List<MonoBehaviour> awaking = awakeQueue;
			awakeQueue = null;
			Application.loadedLevelName = name;
			foreach (MonoBehaviour mb in awaking) if (!mb.gameObject.destroyed) Awake(mb);
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.destroyed) continue;
				if (o is GameObject go) DestroyNow(go);
				else if (o is Component c) { Disable(c); c.destroyed = true; c.gameObject.components.Remove(c); }
			}
		}

		static void DestroyNow(GameObject go)
		{
			go.transform.Attach(null);
			foreach (Transform t in go.GetComponentsInChildren(typeof(Transform)))
			{
				foreach (Component c in t.gameObject.components) { Disable(c); c.destroyed = true; }
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		static void Disable(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
			behaviours.Remove(mb);
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			methods[(type, name, parameters)] = found;
			return found;
		}

		/// <summary>Calls the script's method of that name if it has one, as Unity sends a message.</summary>
		internal static void Send(MonoBehaviour target, string message, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), message, args.Length);
			if (m == null) return;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}
