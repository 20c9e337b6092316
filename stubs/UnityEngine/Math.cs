// Stand-in for the engine's vector, quaternion, ray, layer and random types.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		/// <summary>
		/// Compares the components exactly, unlike Unity, where == on vectors is also true when
		/// they differ by a tiny amount (a squared distance below about 1e-10).
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	[Serializable]
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		/// <summary>
		/// Exact here too, where Unity's Vector3 == allows the same tiny difference.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	[Serializable]
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { Quaternion q = new Quaternion(); q.w = 1; return q; } }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	//---------------------------------------------------------------
	/// <summary>
	/// A set of layers as a bit mask. Layer names get numbers on first use, from 8 up.
	/// </summary>
	//---------------------------------------------------------------
	[Serializable]
	public struct LayerMask
	{
		private static readonly System.Collections.Generic.List<string> s_Names = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m = new LayerMask(); m.value = value; return m; }

		/// <summary>
		/// Unity returns -1 for a name that is not a defined layer, so a check for -1 never
		/// succeeds with this stub.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			int index = s_Names.IndexOf(layerName);
			if (index < 0)
			{
				s_Names.Add(layerName);
				index = s_Names.Count - 1;
			}
			return index;
		}
	}

	public static class Random
	{
		private static System.Random s_Random = new System.Random();

		/// <summary>
		/// Setting the seed makes the draws that follow repeat.
		/// </summary>
		public static int seed { set { s_Random = new System.Random(value); } }

		/// <summary>
		/// An int from min up to but not including max.
		/// </summary>
		public static int Range(int min, int max)
		{
			return (max <= min) ? min : s_Random.Next(min, max);
		}
	}
}
