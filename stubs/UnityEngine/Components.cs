// Stand-in for the engine's built-in components: Camera, Collider, Rigidbody, Physics, Renderer,
// Animation, ParticleEmitter, AudioSource and AudioClip. Colliders are boxes; cameras are
// orthographic; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	//---------------------------------------------------------------
	/// <summary>
	/// An orthographic camera looking along +z.
	/// </summary>
	//---------------------------------------------------------------
	public class Camera : Behaviour
	{
		public float orthographicSize = 5.0f;

		/// <summary>
		/// The enabled camera of an active object tagged MainCamera.
		/// </summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (Object obj in FindObjectsOfType(typeof(Camera)))
				{
					Camera cam = (Camera)obj;
					if (cam.enabled && cam.gameObject.tag == "MainCamera")
					{
						return cam;
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// Unity starts the ray on the near plane and aims it along the camera's facing, but
			// this one starts at the camera's position and always points along +z. E.g.
			// orthographicSize 5 on a 480-pixel-high screen gives 10/480 world units per pixel.
			float unit = 2.0f * orthographicSize / Screen.height;
			Vector3 origin = transform.position;
			origin.x += (position.x - Screen.width / 2.0f) * unit;
			origin.y += (position.y - Screen.height / 2.0f) * unit;
			return new Ray(origin, new Vector3(0, 0, 1));
		}
	}

	//---------------------------------------------------------------
	/// <summary>
	/// A box around the object's position (center and size in world units).
	/// </summary>
	//---------------------------------------------------------------
	public class Collider : Component
	{
		[SerializeField] private bool m_Enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		internal bool IsLive { get { return !m_Destroyed && m_Enabled && gameObject.activeInHierarchy; } }

		internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }

		internal bool Overlaps(Collider other)
		{
			Vector3 a0 = Min, a1 = Max, b0 = other.Min, b1 = other.Max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	/// <summary>
	/// Marks an object whose colliders report trigger contacts.
	/// </summary>
	public class Rigidbody : Component
	{
	}

	public static class Physics
	{
		private static HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// The nearest live collider on the mask that the ray meets within distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Component comp in Component.s_All.ToArray())
			{
				Collider col = comp as Collider;
				if (col == null || !col.IsLive || (layerMask & (1 << col.gameObject.layer)) == 0)
				{
					continue;
				}
				// Enter starts at 0, so a box that holds the ray's origin is hit at distance 0,
				// unlike Unity, which does not report colliders the ray starts inside. Only the
				// hit's collider is filled in.
				float enter = 0.0f, exit = distance;
				if (Slab(ray.origin.x, ray.direction.x, col.Min.x, col.Max.x, ref enter, ref exit) &&
					Slab(ray.origin.y, ray.direction.y, col.Min.y, col.Max.y, ref enter, ref exit) &&
					Slab(ray.origin.z, ray.direction.z, col.Min.z, col.Max.z, ref enter, ref exit) &&
					enter < best)
				{
					best = enter;
					hitInfo.collider = col;
				}
			}
			return hitInfo.collider != null;
		}

		private static bool Slab(float origin, float dir, float min, float max, ref float enter, ref float exit)
		{
			if (dir == 0.0f)
			{
				return origin >= min && origin <= max;
			}
			float t0 = (min - origin) / dir, t1 = (max - origin) / dir;
			enter = Math.Max(enter, Math.Min(t0, t1));
			exit = Math.Min(exit, Math.Max(t0, t1));
			return enter <= exit;
		}

		/// <summary>
		/// Sends OnTriggerEnter to both objects for each new overlap of a collider whose object has a
		/// Rigidbody with another live collider.
		/// </summary>
		internal static void Step()
		{
			// Unlike Unity, no collider has to be a trigger, and only OnTriggerEnter is sent, with
			// no OnTriggerStay or OnTriggerExit.
			List<Collider> live = new List<Collider>();
			foreach (Component comp in Component.s_All.ToArray())
			{
				Collider col = comp as Collider;
				if (col != null && col.IsLive)
				{
					live.Add(col);
				}
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach (Collider a in live)
			{
				if (a.GetComponent<Rigidbody>() == null)
				{
					continue;
				}
				foreach (Collider b in live)
				{
					if (b.gameObject == a.gameObject || !a.Overlaps(b))
					{
						continue;
					}
					(Collider, Collider) key = (a.GetHashCode() < b.GetHashCode()) ? (a, b) : (b, a);
					if (now.Add(key) && !s_Contacts.Contains(key))
					{
						entered.Add(key);
					}
				}
			}
			s_Contacts = now;
			foreach ((Collider a, Collider b) in entered)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Reset()
		{
			s_Contacts.Clear();
		}
	}

	public class Renderer : Component
	{
		[SerializeField] private bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float time;
		public float speed = 1.0f;
		internal bool m_Playing;
	}

	//---------------------------------------------------------------
	/// <summary>
	/// Plays clips of a set length once; the first clip is the default one.
	/// </summary>
	//---------------------------------------------------------------
	public class Animation : Behaviour
	{
		[SerializeField] private List<AnimationClip> m_Clips = new List<AnimationClip>();
		private Dictionary<string, AnimationState> m_States;

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			m_Clips.Add(clip);
			m_States = null;
		}

		private Dictionary<string, AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new Dictionary<string, AnimationState>();
					foreach (AnimationClip clip in m_Clips)
					{
						AnimationState state = new AnimationState();
						state.name = clip.name;
						state.length = clip.length;
						m_States[clip.name] = state;
					}
				}
				return m_States;
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return States.TryGetValue(name, out state) ? state : null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in States.Values)
				{
					if (state.m_Playing)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool Play()
		{
			return m_Clips.Count > 0 && Play(m_Clips[0].name);
		}

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null || !gameObject.activeInHierarchy)
			{
				return false;
			}
			// Other playing states keep playing, unlike Unity's default Play, which stops the
			// others in the same layer.
			state.time = 0.0f;
			state.m_Playing = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in States.Values)
			{
				state.m_Playing = false;
				state.time = 0.0f;
			}
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.m_Playing = false;
				state.time = 0.0f;
			}
		}

		internal void Step(float deltaTime)
		{
			foreach (AnimationState state in States.Values)
			{
				if (state.m_Playing)
				{
					state.time += deltaTime * state.speed;
					if (state.time >= state.length)
					{
						Stop(state.name);
					}
				}
			}
		}
	}

	//---------------------------------------------------------------
	/// <summary>
	/// Particles that live maxEnergy seconds; emit adds maxEmission a second, Emit a burst of them.
	/// </summary>
	//---------------------------------------------------------------
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEnergy = 1.0f;
		public float maxEmission = 10.0f;
		private List<float> m_Particles = new List<float>();
		private float m_Pending;

		public int particleCount { get { return m_Particles.Count; } }

		public void ClearParticles()
		{
			m_Particles.Clear();
		}

		public void Emit()
		{
			// Emits exactly maxEmission particles, unlike Unity's legacy emitter, which emits a
			// random count between minEmission and maxEmission.
			for (int i = 0; i < (int)maxEmission; i++)
			{
				m_Particles.Add(maxEnergy);
			}
		}

		internal void Step(float deltaTime)
		{
			for (int i = m_Particles.Count - 1; i >= 0; i--)
			{
				m_Particles[i] -= deltaTime;
				if (m_Particles[i] <= 0.0f)
				{
					m_Particles.RemoveAt(i);
				}
			}
			if (emit)
			{
				for (m_Pending += maxEmission * deltaTime; m_Pending >= 1.0f; m_Pending -= 1.0f)
				{
					m_Particles.Add(maxEnergy);
				}
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = (float)lengthSamples / frequency;
			return clip;
		}
	}

	//---------------------------------------------------------------
	/// <summary>
	/// Plays its clip's length of silence, once or looped; Pause holds it until Play.
	/// </summary>
	//---------------------------------------------------------------
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop;
		public float time;
		private bool m_Playing;
		private bool m_Paused;

		public bool isPlaying { get { return m_Playing && !m_Paused; } }

		public void Play()
		{
			if (!m_Paused)
			{
				time = 0.0f;
			}
			m_Playing = true;
			m_Paused = false;
		}

		public void Pause()
		{
			m_Paused = m_Playing;
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			time = 0.0f;
		}

		internal void Step(float deltaTime)
		{
			if (!isPlaying || clip == null)
			{
				return;
			}
			time += deltaTime;
			if (time >= clip.length)
			{
				if (loop)
				{
					time = 0.0f;
				}
				else
				{
					Stop();
				}
			}
		}
	}
}
