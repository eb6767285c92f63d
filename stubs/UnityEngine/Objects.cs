// Stand-in for the Unity engine's object model: objects, game objects, components, transforms,
// behaviours with their messages, coroutines and invokes. Written from the scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, NotEditable = 8 }
	public enum PrimitiveType { Cube = 3 }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string path) { } }

	public class Object
	{
		string m_name = "";
		internal bool destroyed;
		public HideFlags hideFlags;
		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Destruction takes effect at once here, and the object and its children compare equal to
		/// null straight away. Unity delays the actual destruction until after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (IsNull(o)) return;
			if (o is GameObject) ((GameObject)o).DestroyTree();
			else if (o is Component) ((Component)o).gameObject.RemoveComponent((Component)o);
			else o.destroyed = true;
		}
		/// <summary>
		/// Nothing happens here; Unity keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// Only game objects can be copied here; Unity's Instantiate also copies a component
			// passed in, along with its game object.
			if (go == null) throw new ArgumentException("Instantiate: only game objects are copied here");
			GameObject copy = go.Clone(null);
			copy.name = go.name + "(Clone)";
			copy.Activate();
			return copy;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in GameObject.all.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool m_active = true;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			components.Add(new Transform { gameObject = this });
		}
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject g = new GameObject(type.ToString());
			g.AddComponent<MeshRenderer>();
			g.AddComponent<BoxCollider>();
			return g;
		}
		public static GameObject Find(string name)
		{
			// Only the last segment of a path is matched here, anywhere in the scene; Unity
			// follows a slashed path down the hierarchy.
			if (name.Contains("/")) name = name.Substring(name.LastIndexOf('/') + 1);
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return !destroyed && m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == m_active || destroyed) return;
			if (value)
			{
				m_active = true;
				Activate();
			}
			else
			{
				bool was = activeInHierarchy;
				if (was) Deactivate();
				m_active = false;
			}
		}
		// Awake and OnEnable for every behaviour that has just become active in hierarchy
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is Behaviour) ((Behaviour)c).BecomeActive();
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.Activate();
		}
		void Deactivate()
		{
			if (!m_active) return;
			foreach (Component c in components.ToArray())
				if (c is Behaviour) ((Behaviour)c).BecomeInactive();
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.Deactivate();
		}
		internal void DestroyTree()
		{
			if (activeInHierarchy) Deactivate();
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.DestroyTree();
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			all.Remove(this);
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}
		internal void RemoveComponent(Component c)
		{
			if (c is Behaviour && activeInHierarchy) ((Behaviour)c).BecomeInactive();
			components.Remove(c);
			c.destroyed = true;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Serialized.Fill(c, 0);
			components.Add(c);
			if (c is TextMesh && GetComponent<Renderer>() == null) AddComponent<MeshRenderer>();
			if (c is Behaviour && activeInHierarchy) ((Behaviour)c).BecomeActive();
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T mine = GetComponent<T>();
			if (mine != null && !(mine is Object && !(Object)(object)mine)) return mine;
			foreach (Transform t in transform.children)
			{
				T found = t.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string method) { SendMessage(method, null, true); }
		public void SendMessage(string method, object value) { SendMessage(method, value, true); }
		internal void SendMessage(string method, object value, bool requireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= ((MonoBehaviour)c).Call(method, value);
			if (!received && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.m_active = m_active;
			copy.layer = layer;
			Transform t = transform, ct = copy.transform;
			ct.parentT = parent;
			if (parent != null) parent.children.Add(ct);
			ct.localPosition = t.localPosition;
			ct.localRotation = t.localRotation;
			ct.localScale = t.localScale;
			foreach (Component c in components.Skip(1))
			{
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			foreach (Transform child in t.children)
				child.gameObject.Clone(ct);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		internal virtual Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.CopyFields(this);
			return c;
		}
		internal virtual void CopyFields(Component original) { }
	}

	// Fills the fields that Unity's serializer would: null arrays, lists, strings and serializable classes
	static class Serialized
	{
		internal static void Fill(object o, int depth)
		{
			for (Type t = o.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.GetValue(o) != null) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1 && !ft.GetElementType().IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (depth < 4 && ft.IsClass && ft != typeof(object) && !ft.IsAbstract && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object v = Activator.CreateInstance(ft);
						Fill(v, depth + 1);
						f.SetValue(o, v);
					}
				}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 m_position, m_scale = Vector3.one;
		N.Quaternion m_rotation = N.Quaternion.Identity;

		public Vector3 localPosition { get { return m_position; } set { m_position = value; } }
		public Vector3 localScale { get { return m_scale; } set { m_scale = value; } }
		public Quaternion localRotation { get { return new Quaternion(m_rotation); } set { m_rotation = value.q; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		internal N.Matrix4x4 Local
		{
			get { return N.Matrix4x4.CreateScale(m_scale.N) * N.Matrix4x4.CreateFromQuaternion(m_rotation) * N.Matrix4x4.CreateTranslation(m_position.N); }
		}
		internal N.Matrix4x4 World { get { return parentT == null ? Local : Local * parentT.World; } }
		N.Quaternion WorldRotation { get { return parentT == null ? m_rotation : N.Quaternion.Concatenate(m_rotation, parentT.WorldRotation); } }

		public Vector3 position
		{
			get { return Vector3.From(World.Translation); }
			set { m_position = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return new Quaternion(WorldRotation); }
			set { m_rotation = parentT == null ? value.q : N.Quaternion.Concatenate(value.q, N.Quaternion.Inverse(parentT.WorldRotation)); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return parentT == null ? m_scale : Vector3.Scale(m_scale, parentT.lossyScale); }
		}
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return Vector3.From(N.Vector3.Transform(p.N, World)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			N.Matrix4x4 inv;
			if (!N.Matrix4x4.Invert(World, out inv)) return Vector3.zero;
			return Vector3.From(N.Vector3.Transform(p.N, inv));
		}
		public void Translate(Vector3 v) { position = position + rotation * v; }
		public void Rotate(Vector3 eulers) { m_rotation = N.Quaternion.Concatenate(Quaternion.Euler(eulers).q, m_rotation); }

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			bool wasActive = gameObject.activeInHierarchy;
			N.Matrix4x4 world = World;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			N.Matrix4x4 inv = N.Matrix4x4.Identity;
			if (worldPositionStays && (p == null || N.Matrix4x4.Invert(p.World, out inv)))
			{
				N.Vector3 s, t;
				N.Quaternion r;
				if (N.Matrix4x4.Decompose(world * inv, out s, out r, out t))
				{
					m_scale = Vector3.From(s);
					m_rotation = r;
				}
				m_position = Vector3.From((world * inv).Translation);
			}
			if (!wasActive) gameObject.Activate();
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		internal override Component Copy() { throw new InvalidOperationException(); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		internal bool awoken, started, live;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (!gameObject.activeInHierarchy || !awoken) return;
				if (value) Enable(); else Disable();
			}
		}
		internal void BecomeActive()
		{
			if (destroyed) return;
			if (!awoken)
			{
				awoken = true;
				Message("Awake");
				if (destroyed || !gameObject.activeInHierarchy) return;
			}
			if (m_enabled) Enable();
		}
		internal void BecomeInactive()
		{
			if (m_enabled && live) Disable();
			if (this is MonoBehaviour) ((MonoBehaviour)this).StopAllCoroutines();
		}
		void Enable()
		{
			live = true;
			Host.Live(this);
			Message("OnEnable");
		}
		void Disable()
		{
			live = false;
			Message("OnDisable");
		}
		internal virtual void Message(string name) { }
		internal override void CopyFields(Component original) { awoken = started = live = false; }
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> routine = new Stack<IEnumerator>();
		internal string methodName;
		internal IEnumerator first;
		internal bool done;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool atEndOfFrame;
		internal Coroutine waitFor;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Invocation> invokes = new List<Invocation>();

		internal class Invocation
		{
			public string method;
			public double at;
			public float repeat = -1;
		}

		static MethodInfo Find(Type t, string name)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (m != null) return m;
			}
			return null;
		}
		internal bool Has(string name) { return Find(GetType(), name) != null; }
		// Calls a message method if this script has it, as the engine does; a script's exception is logged
		internal bool Call(string name, object value)
		{
			MethodInfo m = Find(GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
				value = Convert.ChangeType(value, ps[0].ParameterType);
			try
			{
				object r = m.Invoke(this, ps.Length == 1 ? new[] { value } : null);
				if (r is IEnumerator) StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}
		internal override void Message(string name) { Call(name, null); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Find(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
		}
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Find(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, new[] { value }), methodName);
		}
		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = this, methodName = methodName, first = routine };
			c.routine.Push(routine);
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Host.Step(c);
			return c;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName)) c.done = true;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in coroutines.Where(c => c.first == routine)) c.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string method, float time)
		{
			invokes.Add(new Invocation { method = method, at = Time.now + time });
			Host.Live(this);
		}
		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			invokes.Add(new Invocation { method = method, at = Time.now + time, repeat = repeatRate });
			Host.Live(this);
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string method) { invokes.RemoveAll(i => i.method == method); }

		public static void print(object message) { Debug.Log(message); }
		internal override void CopyFields(Component original)
		{
			base.CopyFields(original);
			coroutines = new List<Coroutine>();
			invokes = new List<Invocation>();
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Neither Awake nor OnEnable runs here, unlike Unity's CreateInstance.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}
}
