// Stand-in for the Unity engine: objects, game objects, components and transforms (a plain stand-in: no rendering, physics or sound).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object x, Object y) { return IsNull(x) || IsNull(y) ? IsNull(x) && IsNull(y) : ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			// A child marks its root as kept here, unlike Unity, where DontDestroyOnLoad only
			// works on root objects.
			go.transform.root.gameObject.keepOnLoad = true;
		}

		// A copy of the object and its children; the components' fields are copied as they are.
		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = GameObject.Clone(source, null);
			copy.name = source.name + "(Clone)";
			copy.WakeUp();
			return original is GameObject ? copy : (Object)copy.GetComponent(original.GetType());
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() is always empty
		/// here, unlike Unity, which returns the active game objects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.AllComponents().Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray(); }
	}

	public partial class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && gameObject.activeInHierarchy) mb.Message(value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> routines = new List<Coroutine>();

		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		// The most derived method of that name, private ones included, as the engine finds its messages.
		internal MethodInfo FindMethod(string methodName)
		{
			string key = GetType().FullName + "." + methodName;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			return methodCache[key] = found;
		}

		internal bool Message(string methodName, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(methodName);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { withArg ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try
			{
				object result = m.Invoke(this, args);
				if (result is IEnumerator && methodName == "Start") StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = FindMethod(methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartRoutine((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine StartRoutine(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { routine = routine, methodName = methodName, owner = this };
			if (!gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!"); c.done = true; return c; }
			routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.Where(r => r.methodName == methodName).ToList()) c.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.Where(r => r.routine == routine).ToList()) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in routines.ToList()) c.Stop(); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool isActive = true;
		Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy { get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value)
		{
			if (isActive == value) return;
			bool was = activeInHierarchy;
			isActive = value;
			if (was != activeInHierarchy) ActivationChanged(!was);
		}

		internal void ActivationChanged(bool nowActive)
		{
			foreach (Transform t in transform.SelfAndDescendants(true))
			{
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive)
					{
						if (!mb.awoken) { mb.awoken = true; mb.Message("Awake"); }
						if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Message("OnEnable");
					}
					else if (mb.awoken)
					{
						mb.StopAllCoroutines();
						if (mb.enabled) mb.Message("OnDisable");
					}
				}
			}
		}

		internal void SetActiveQuietly() { isActive = true; }

		// Wakes an object built while inactive or detached, as a scene load does.
		internal void WakeUp() { if (activeInHierarchy) ActivationChanged(true); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy)
			{
				mb.awoken = true;
				mb.Message("Awake");
				if (mb.enabled && activeInHierarchy) mb.Message("OnEnable");
			}
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return transform.SelfAndDescendants(!includeInactive).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}

		/// <summary>
		/// A message nobody handles passes silently, unlike Unity, whose default options log an
		/// error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool withArg = value != null;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) mb.Message(methodName, value, withArg);
		}

		// By name, or by "a/b" path from a root object; active objects only.
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.objects.ToList())
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				if (path.Length == 1) return go;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == path[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (t.parent == null || !name.StartsWith("/"))) return go;
			}
			return null;
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, isActive = source.isActive || (parent == null && !Engine.objects.Contains(source)) };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = c.CloneComponent();
				cc.owner = copy;
				copy.components.Add(cc);
			}
			foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}
	}

	public partial class Component
	{
		internal Component CloneComponent()
		{
			// MemberwiseClone copies every field, private and non-serialized ones too, and the
			// copy shares any list, array or object the original refers to, unlike Unity, which
			// copies only serialized fields and gives the copy its own lists and arrays.
			Component c = (Component)MemberwiseClone();
			if (c is MonoBehaviour mb) { mb.awoken = false; mb.started = false; mb.routines = new List<Coroutine>(); }
			c.CloneState();
			return c;
		}
		internal virtual void CloneState() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 local;
		Vector3 scale = Vector3.one;
		/// <summary>
		/// Kept per transform and never combined with the parent's, unlike Unity, where rotation is
		/// the world rotation and localRotation the part relative to the parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				bool was = gameObject.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
				if (was != gameObject.activeInHierarchy) gameObject.ActivationChanged(!was);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 localPosition { get { return local; } set { local = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

		public Vector3 position
		{
			// The parent's rotation plays no part, unlike Unity, where a rotated parent turns its
			// children's offsets.
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set
			{
				if (parentTransform == null) { local = value; return; }
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				local = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public void Rotate(Vector3 eulerAngles) { Vector3 e = rotation.eulerAngles + eulerAngles; rotation = Quaternion.Euler(e.x, e.y, e.z); }

		// A child by name, or a "a/b" path below this transform; inactive children too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal IEnumerable<Transform> SelfAndDescendants(bool activeOnly)
		{
			if (activeOnly && !gameObject.activeSelf) yield break;
			yield return this;
			foreach (Transform c in children.ToList())
				foreach (Transform d in c.SelfAndDescendants(activeOnly)) yield return d;
		}
	}
}
