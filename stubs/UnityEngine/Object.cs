// Stand-in for the engine's Object, GameObject and Component classes: a scene of named objects
// with components, activation, lookup by path, Instantiate and Destroy. Not the engine itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	//---------------------------------------------------------------
	/// <summary>
	/// Base of everything in a scene. A destroyed object compares equal to null.
	/// </summary>
	//---------------------------------------------------------------
	public class Object
	{
		internal bool m_Destroyed;
		private string m_Name = string.Empty;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		private static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.m_Destroyed;
		}

		public static implicit operator bool(Object obj) { return !IsNull(obj); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_Destroyed); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name; }

		/// <summary>
		/// Copies a game object (with its whole tree) or a component's game object.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go != null)
			{
				return Serialization.CloneTree(go);
			}
			Component comp = original as Component;
			if (comp != null)
			{
				GameObject copy = Serialization.CloneTree(comp.gameObject);
				return copy.GetComponent(comp.GetType());
			}
			return original;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = (copy is GameObject) ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.DestroyTree();
				return;
			}
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				comp.m_Destroyed = true;
				comp.gameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		/// <summary>
		/// Every live component of the type on an active object.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (Component c in Component.s_All.ToArray())
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	//---------------------------------------------------------------
	/// <summary>
	/// An object in the scene: a transform, components, a layer and an active flag.
	/// </summary>
	//---------------------------------------------------------------
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		private Transform m_Transform;

		public int layer;
		public bool isStatic;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			s_All.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf)
				{
					return false;
				}
				Transform parent = m_Transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Turning an object on wakes the components below it that have not woken yet.
		/// </summary>
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			m_ActiveSelf = value;
			if (activeInHierarchy)
			{
				EngineHost.AwakeTree(this);
			}
		}

		internal void Attach(Component comp)
		{
			comp.m_GameObject = this;
			m_Components.Add(comp);
			Component.s_All.Add(comp);
		}

		public Component AddComponent(Type type)
		{
			Component comp = (Component)Activator.CreateInstance(type, true);
			Serialization.ApplyDefaults(comp);
			Attach(comp);
			if (activeInHierarchy)
			{
				EngineHost.Awake(comp);
			}
			return comp;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			for (int i = 0; i < m_Components.Count; i++)
			{
				if (type.IsInstanceOfType(m_Components[i]))
				{
					return m_Components[i];
				}
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>
		/// Calls the named method, with or without the value, on every script of the object.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component comp in m_Components.ToArray())
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed)
				{
					received |= EngineHost.Invoke(mb, methodName, value, true);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		/// <summary>
		/// Finds an active object by name, or by a path such as "Game/Set/Player".
		/// </summary>
		public static GameObject Find(string name)
		{
			for (int i = 0; i < s_All.Count; i++)
			{
				GameObject go = s_All[i];
				if (go.activeInHierarchy && go.PathEndsWith(name))
				{
					return go;
				}
			}
			return null;
		}

		private bool PathEndsWith(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			Transform t = m_Transform;
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.gameObject.name != parts[i])
				{
					return false;
				}
				t = t.parent;
			}
			return !path.StartsWith("/") || t == null;
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.m_Children.ToArray())
			{
				child.gameObject.DestroyTree();
			}
			if (transform.parent != null)
			{
				transform.parent.m_Children.Remove(transform);
			}
			foreach (Component comp in m_Components)
			{
				comp.m_Destroyed = true;
			}
			m_Destroyed = true;
			s_All.Remove(this);
		}
	}

	//---------------------------------------------------------------
	/// <summary>
	/// A part of a game object.
	/// </summary>
	//---------------------------------------------------------------
	public class Component : Object
	{
		internal static readonly List<Component> s_All = new List<Component>();
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class Coroutine
	{
		internal System.Collections.IEnumerator m_Routine;
		internal MonoBehaviour m_Owner;
		internal int m_Frame;
	}

	//---------------------------------------------------------------
	/// <summary>
	/// A script. EngineHost calls its Awake, Start, Update and LateUpdate by name.
	/// </summary>
	//---------------------------------------------------------------
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		/// <summary>
		/// Runs the routine up to its first yield now, and on from there once a frame.
		/// </summary>
		public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.m_Routine = routine;
			co.m_Owner = this;
			co.m_Frame = Time.frameCount;
			if (EngineHost.Step(co))
			{
				EngineHost.s_Coroutines.Add(co);
			}
			return co;
		}
	}
}
