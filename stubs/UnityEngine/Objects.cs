// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with Destroy at the end of the frame, Instantiate of whole hierarchies, Invoke and
// coroutines. The player loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
		public static void Destroy(Object o) { if (o) Host.destroyQueue.Add(o); }

		/// <summary>Keeps a GameObject, and so its children, across scene loads.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go) go.kept = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = Clone(root);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// If the original component is not the first of its type on its object, the first such
			// component on the clone is returned; Unity returns the copy of that very component.
			return original is GameObject ? (Object)clone : clone.GetComponent(original.GetType());
		}

		/// <summary>
		/// Copies a hierarchy with its components' fields; references to objects inside the original
		/// are pointed at their clones. Awake runs once the whole copy exists.
		/// </summary>
		static GameObject Clone(GameObject root)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject CloneObject(GameObject from, Transform parent)
			{
				var to = new GameObject(from == root ? from.name + "(Clone)" : from.name) { tag = from.tag };
				map[from] = to;
				map[from.transform] = to.transform;
				if (parent != null) to.transform.Attach(parent);
				to.transform.localPosition = from.transform.localPosition;
				to.transform.localRotation = from.transform.localRotation;
				foreach (Component c in from.components)
				{
					if (c is Transform) continue;
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.gameObject = to;
					to.components.Add(copy);
					map[c] = copy;
					pairs.Add((c, copy));
				}
				foreach (Transform child in from.transform.children.ToArray()) CloneObject(child.gameObject, to.transform);
				return to;
			}
			GameObject result = CloneObject(root, null);
			// Unity copies only serialized fields, but here every instance field declared below
			// Behaviour is copied, private ones included. Fields declared on Behaviour itself,
			// such as enabled, are skipped, so a clone always starts enabled. Arrays are copied,
			// but Lists and other reference objects that are not Objects are shared with the
			// original, whereas Unity copies serialized ones.
			foreach (var (from, to) in pairs)
				for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(to, Remap(f.GetValue(from), map));
			foreach (var (from, to) in pairs) Host.Register(to);
			Host.Activate(result);
			return result;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is System.Array array)
			{
				var copy = (System.Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, live;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			live = true;
			Host.objects.Add(this);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Host.Deserialize(c);
			Host.Register(c);
			Host.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>This object's components of the type, then its children's, depth first.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			void Collect(GameObject go)
			{
				found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
				foreach (Transform child in go.transform.children) Collect(child.gameObject);
			}
			Collect(this);
			return found.ToArray();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>The first live object of that name, or null.</summary>
		public static GameObject Find(string name) { return Host.objects.Find(o => o.live && !o.destroyed && o.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public virtual Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
	}

	/// <summary>Position and rotation, kept relative to the parent (scale is always 1).</summary>
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public override Transform transform { get { return this; } }

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 p = position; Quaternion r = rotation; Attach(value); position = p; rotation = r; }
		}
		internal void Attach(Transform p)
		{
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Turns by the Euler angles about the object's own axes.</summary>
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point) { if ((point - position).magnitude > 0) rotation = Quaternion.LookRotation(point - position); }
		/// <summary>A world point in this transform's own space.</summary>
		public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
		/// <summary>
		/// Only a direct child's own name matches here; Unity's Transform.Find also takes a
		/// slash-separated path to reach deeper descendants.
		/// </summary>
		public Transform Find(string childName) { return children.Find(c => c.name == childName); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		readonly List<(string method, float time, float repeat)> invokes = new List<(string, float, float)>();
		readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		public static void print(object message) { Debug.Log(message); }

		/// <summary>Calls the method by name after <paramref name="time"/> seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time, -1f)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((methodName, Time.time + time, repeatRate)); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		/// <summary>Runs the routine up to its first yield now; the player loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) coroutines.Add(routine);
			return new Coroutine();
		}

		/// <summary>Runs the invokes that are due and resumes the coroutines that are ready.</summary>
		internal void RunTimers()
		{
			for (int i = 0; i < invokes.Count && !gameObject.destroyed; i++)
			{
				var (method, time, repeat) = invokes[i];
				if (time > Time.time) continue;
				if (repeat >= 0) invokes[i] = (method, time + Math.Max(repeat, Time.deltaTime), repeat);
				else invokes.RemoveAt(i--);
				Host.Send(this, method);
			}
			foreach (IEnumerator routine in coroutines.ToArray())
			{
				if (gameObject.destroyed) return;
				// Only a pending WWW holds a coroutine back here. Any other yielded value, a
				// nested Coroutine included, resumes on the next frame, whereas Unity waits for
				// the nested routine to finish.
				if (routine.Current is WWW www && !www.isDone) continue;
				try { if (!routine.MoveNext()) coroutines.Remove(routine); }
				catch (Exception e) { coroutines.Remove(routine); Host.Report(e); }
			}
		}
	}

	public sealed class Coroutine { }
}
