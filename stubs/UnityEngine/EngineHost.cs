// Stand-in for the engine's player loop: the one place where a host (the example, a test) runs
// frames, lays input and resets the scene. Scripts' messages are found by name, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		private static bool s_TouchWanted;
		private static bool s_TouchDown;
		private static Vector2 s_TouchPosition;
		private static Vector2 s_LastPosition;
		private static readonly HashSet<KeyCode> s_KeysPending = new HashSet<KeyCode>();

		//-------------------------------------------------
		// Input for the next frame

		/// <summary>
		/// The finger is down at this screen point from the next frame on, until Release.
		/// </summary>
		public static void Touch(Vector2 position)
		{
			s_TouchWanted = true;
			s_TouchPosition = position;
		}

		public static void Release()
		{
			s_TouchWanted = false;
		}

		/// <summary>
		/// The key reads as released in the next frame only.
		/// </summary>
		public static void KeyUp(KeyCode key)
		{
			s_KeysPending.Add(key);
		}

		//-------------------------------------------------
		// The frame

		/// <summary>
		/// Trigger contacts, then Start for new scripts, Update, coroutines, LateUpdate, then
		/// animation, particle and audio time.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.frameCount++;
			LayInput();

			Physics.Step();

			Component[] all = Component.s_All.ToArray();
			foreach (Component comp in all)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && !mb.m_Started && IsRunning(mb))
				{
					mb.m_Started = true;
					IEnumerator routine = Call(mb, "Start") as IEnumerator;
					if (routine != null)
					{
						mb.StartCoroutine(routine);
					}
				}
			}
			RunMessage(all, "Update");
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Frame < Time.frameCount && (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy || !Step(co)))
				{
					s_Coroutines.Remove(co);
				}
			}
			RunMessage(all, "LateUpdate");

			foreach (Component comp in all)
			{
				if (comp.m_Destroyed || !comp.gameObject.activeInHierarchy)
				{
					continue;
				}
				if (comp is Animation && ((Animation)comp).enabled) ((Animation)comp).Step(deltaTime);
				if (comp is ParticleEmitter) ((ParticleEmitter)comp).Step(deltaTime);
				if (comp is AudioSource) ((AudioSource)comp).Step(deltaTime);
			}
		}

		/// <summary>
		/// Sends a message, such as OnApplicationQuit, to every script in the scene.
		/// </summary>
		public static void Broadcast(string methodName)
		{
			foreach (Component comp in Component.s_All.ToArray())
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed)
				{
					Call(mb, methodName);
				}
			}
		}

		/// <summary>
		/// Empties the scene, the registered prefabs and the clock.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_All.ToArray())
			{
				go.DestroyTree();
			}
			GameObject.s_All.Clear();
			Component.s_All.Clear();
			s_Coroutines.Clear();
			Resources.Clear();
			Physics.Reset();
			Time.time = 0.0f;
			Time.frameCount = 0;
			s_TouchWanted = false;
			s_TouchDown = false;
			s_KeysPending.Clear();
			Input.s_Touches = new Touch[0];
		}

		private static void LayInput()
		{
			Component.s_All.RemoveAll(c => c.m_Destroyed);
			Input.s_KeysUp = new HashSet<KeyCode>(s_KeysPending);
			s_KeysPending.Clear();

			Touch touch = new Touch();
			touch.position = s_TouchWanted ? s_TouchPosition : s_LastPosition;
			if (s_TouchWanted)
			{
				touch.phase = !s_TouchDown ? TouchPhase.Began : (touch.position != s_LastPosition) ? TouchPhase.Moved : TouchPhase.Stationary;
				s_TouchDown = true;
				s_LastPosition = touch.position;
				Input.s_Touches = new Touch[] { touch };
			}
			else if (s_TouchDown)
			{
				touch.phase = TouchPhase.Ended;
				s_TouchDown = false;
				Input.s_Touches = new Touch[] { touch };
			}
			else
			{
				Input.s_Touches = new Touch[0];
			}
		}

		//-------------------------------------------------
		// Calls into scripts

		private static bool IsRunning(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		private static void RunMessage(Component[] all, string methodName)
		{
			foreach (Component comp in all)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.m_Started && IsRunning(mb))
				{
					Call(mb, methodName);
				}
			}
		}

		internal static void Awake(Component comp)
		{
			MonoBehaviour mb = comp as MonoBehaviour;
			if (mb != null && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
		}

		/// <summary>
		/// Wakes the scripts of every active object in the tree that have not woken yet.
		/// </summary>
		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component comp in go.m_Components.ToArray())
			{
				Awake(comp);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				AwakeTree(child.gameObject);
			}
		}

		internal static bool Step(Coroutine co)
		{
			try
			{
				return co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
		}

		private static object Call(MonoBehaviour mb, string methodName)
		{
			object result = null;
			Invoke(mb, methodName, null, false, ref result);
			return result;
		}

		internal static bool Invoke(MonoBehaviour mb, string methodName, object value, bool withValue)
		{
			object result = null;
			return Invoke(mb, methodName, value, withValue, ref result);
		}

		/// <summary>
		/// Calls the method of that name that takes the value, or else the one that takes nothing.
		/// An exception is logged, as the engine does.
		/// </summary>
		private static bool Invoke(MonoBehaviour mb, string methodName, object value, bool withValue, ref object result)
		{
			MethodInfo method = withValue ? FindMethod(mb.GetType(), methodName, 1) : null;
			object[] args = new object[] { value };
			if (method == null || (value != null && !method.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
			{
				method = FindMethod(mb.GetType(), methodName, 0);
				args = null;
			}
			if (method == null)
			{
				return false;
			}
			try
			{
				result = method.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		private static MethodInfo FindMethod(Type type, string methodName, int paramCount)
		{
			MethodInfo found;
			if (s_Methods.TryGetValue((type, methodName, paramCount), out found))
			{
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length == paramCount)
					{
						found = m;
						break;
					}
				}
			}
			s_Methods[(type, methodName, paramCount)] = found;
			return found;
		}
	}
}
