// Stand-in for the engine's Transform: a parent, children and a local position, scale and rotation.
// World positions compose by translation only; rotation and scale do not move children.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return (m_Parent == null) ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = (m_Parent == null) ? value : value - m_Parent.position; }
		}

		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				if (m_Parent != null)
				{
					m_Parent.m_Children.Remove(this);
				}
				m_Parent = value;
				if (value != null)
				{
					value.m_Children.Add(this);
				}
				position = world;
				if (gameObject.activeInHierarchy)
				{
					EngineHost.AwakeTree(gameObject);
				}
			}
		}

		public int GetChildCount()
		{
			return m_Children.Count;
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		/// <summary>
		/// Finds a child, active or not, by name or by a path such as "Frame/Count".
		/// </summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_Children)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}
	}
}
