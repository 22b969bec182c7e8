// Stand-in for the Unity engine (headless): objects, game objects and components.
// Only the members that src uses, with the engine behaviour the game relies on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId;
		int instanceId = ++nextInstanceId;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() { return instanceId; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

		public override int GetHashCode() { return instanceId; }

		/// <summary>
		/// Gives the name alone; Unity's ToString also appends the type in parentheses, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { EngineLoop.ScheduleDestroy(obj, 0f); }

		/// <summary>Takes effect once the delay (scaled seconds) has passed, at the end of a frame.</summary>
		public static void Destroy(Object obj, float t) { EngineLoop.ScheduleDestroy(obj, t); }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return go.Clone(null);
			if (original is Component c) return c.gameObject.Clone(null).GetComponent(c.GetType());
			// MemberwiseClone leaves reference-type fields, such as lists and arrays, shared with
			// the original. Unity's Instantiate gives the copy its own serialized data.
			Object copy = original.CloneShallow();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		internal Object CloneShallow()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++nextInstanceId;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform _transform;
		internal bool isAsset;
		bool _activeSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_transform = new Transform();
			_transform.Attach(this);
			this.components.Add(_transform);
			EngineLoop.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && !isAsset && _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			EngineLoop.ActivationChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null) AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform t)
			{
				t.CopyFrom(_transform);
				components.Remove(_transform);
				_transform = t;
			}
			c.Attach(this);
			components.Add(c);
			if (activeInHierarchy) EngineLoop.Wake(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T x && !c.destroyed) list.Add(x);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go._transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = _transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		/// <summary>Calls the method by name on every behaviour of the object (private ones too), with the value when one is given.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A name that no behaviour defines is skipped silently; Unity's default,
			// SendMessageOptions.RequireReceiver, logs an error instead.
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
			{
				if (value == null) EngineLoop.SendMessage(mb, methodName); else EngineLoop.SendMessage(mb, methodName, value);
			}
		}

		/// <summary>Finds an active object by name, or by a path of names from a root.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.AllObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (go.name == name) return go;
				if (name.Contains("/") && go.transform.parent == null)
				{
					string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
					if (parts[0] == go.name && parts.Length > 1)
					{
						Transform t = go.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>Unity's Instantiate: a deep copy whose references inside the copied hierarchy point at the copies.</summary>
		internal GameObject Clone(Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(map, parent);
			copy.isAsset = false;
			foreach (Object o in map.Values) if (o is Component c) Remap(c, map);
			copy.name = name + "(Clone)";
			if (copy.activeInHierarchy) EngineLoop.WakeTree(copy);
			return copy;
		}

		GameObject CloneTree(Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = (GameObject)CloneShallow();
			map[this] = copy;
			copy.components = new List<Component>();
			foreach (Component c in components)
			{
				if (c.destroyed) continue;
				Component cc = (Component)c.CloneShallow();
				cc.ResetForClone();
				cc.Attach(copy);
				copy.components.Add(cc);
				map[c] = cc;
				if (c == _transform) copy._transform = (Transform)cc;
			}
			copy._transform.children = new List<Transform>();
			copy._transform._parent = null;
			EngineLoop.Register(copy);
			if (parent != null) copy._transform.SetParentRaw(parent);
			foreach (Transform child in _transform.children) child.gameObject.CloneTree(map, copy._transform);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "_parent" || f.Name == "children") continue;
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (v is Object[] arr)
					{
						Object[] na = (Object[])arr.Clone();
						bool changed = false;
						for (int i = 0; i < na.Length; i++)
							if (!ReferenceEquals(na[i], null) && map.TryGetValue(na[i], out Object m)) { na[i] = m; changed = true; }
						if (changed) f.SetValue(c, na);
					}
					else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						IList nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
						f.SetValue(c, nl);
					}
				}
			}
		}
	}

	public class Component : Object
	{
		GameObject _gameObject;

		internal void Attach(GameObject go) { _gameObject = go; }
		internal virtual void ResetForClone() { }

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject._transform; } }
		public override string name { get { return _gameObject == null ? base.name : _gameObject.name; } set { if (_gameObject == null) base.name = value; else _gameObject.name = value; } }
		/// <summary>
		/// Each component keeps its own tag, not shared with its GameObject and not checked against
		/// the defined tags. In Unity, Component.tag is the GameObject's tag, and setting an
		/// undefined tag throws.
		/// </summary>
		public string tag { get; set; }

		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
					EngineLoop.SendMessage(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal override void ResetForClone() { awoken = false; started = false; }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName);
			// A name with no parameterless method leaves m null, and this line throws
			// NullReferenceException; Unity logs that the coroutine couldn't be started instead.
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this); }

		/// <summary>
		/// Stops the routine whichever behaviour started it; Unity only stops a coroutine through
		/// the behaviour that started it.
		/// </summary>
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		internal void CopyFrom(Transform other)
		{
			_localPosition = other._localPosition;
			_localRotation = other._localRotation;
			localScale = other.localScale;
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string n)
		{
			string[] parts = n.Split(new[] { '/' }, 2);
			foreach (Transform c in children)
			{
				if (c.gameObject.name != parts[0]) continue;
				if (parts.Length == 1) return c;
				Transform deeper = c.Find(parts[1]);
				if (deeper != null) return deeper;
			}
			return null;
		}

		public Transform FindChild(string n) { return Find(n); }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(p);
			if (worldPositionStays) position = world;
			EngineLoop.ActivationChanged(gameObject, was);
		}

		internal void SetParentRaw(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
		}

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }

		/// <summary>World position: the parents' positions added up (rotation and scale of parents are not applied).</summary>
		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
			set { _localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}

	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Reads and writes the local position, with anchors and pivot ignored. In Unity the
		/// anchored position is measured from the anchor reference point, so the two values can
		/// differ there.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		/// <summary>
		/// A plain stored value: no rect here is resized by it, as Unity's sizeDelta would resize
		/// one.
		/// </summary>
		public Vector2 sizeDelta { get; set; }
	}
}
