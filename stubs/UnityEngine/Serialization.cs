// Stand-in for the engine's serialization: defaults for new components, the copy that
// Instantiate makes, and reading data assets. Serialized fields are the public ones and those
// marked SerializeField, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serialization
	{
		private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(FIELDS))
				{
					if (!field.IsNotSerialized && !field.IsInitOnly &&
						(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
					{
						yield return field;
					}
				}
			}
		}

		private static bool IsSerializableClass(Type type)
		{
			return type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && type != typeof(string) && !type.IsArray;
		}

		/// <summary>
		/// A null string becomes "", a null array or list an empty one.
		/// </summary>
		internal static void ApplyDefaults(object obj)
		{
			foreach (FieldInfo field in SerializedFields(obj.GetType()))
			{
				if (field.GetValue(obj) != null)
				{
					continue;
				}
				Type type = field.FieldType;
				if (type == typeof(string))
				{
					field.SetValue(obj, string.Empty);
				}
				else if (type.IsArray)
				{
					field.SetValue(obj, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				{
					field.SetValue(obj, Activator.CreateInstance(type));
				}
			}
		}

		//-------------------------------------------------
		// Instantiate

		/// <summary>
		/// Copies the tree; references to objects inside it point at their copies. The copy wakes
		/// when it is active.
		/// </summary>
		internal static GameObject CloneTree(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyObjects(original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = original.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (copy.activeInHierarchy)
			{
				EngineHost.AwakeTree(copy);
			}
			return copy;
		}

		private static GameObject CopyObjects(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.m_ActiveSelf = original.activeSelf;
			copy.layer = original.layer;
			copy.isStatic = original.isStatic;
			copy.tag = original.tag;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localRotation = original.transform.localRotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component comp in original.m_Components)
			{
				if (!(comp is Transform))
				{
					Component c = (Component)Activator.CreateInstance(comp.GetType(), true);
					copy.Attach(c);
					map[comp] = c;
				}
			}
			foreach (Transform child in original.transform.m_Children)
			{
				GameObject childCopy = CopyObjects(child.gameObject, map);
				childCopy.transform.m_Parent = copy.transform;
				copy.transform.m_Children.Add(childCopy.transform);
			}
			return copy;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in SerializedFields(from.GetType()))
			{
				field.SetValue(to, CopyValue(field.GetValue(from), field.FieldType, map));
			}
		}

		private static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
		{
			if (value == null)
			{
				return null;
			}
			Object obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			if (type.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					dst.SetValue(CopyValue(src.GetValue(i), type.GetElementType(), map), i);
				}
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					dst.Add(CopyValue(item, type.GetGenericArguments()[0], map));
				}
				return dst;
			}
			if (IsSerializableClass(value.GetType()))
			{
				object dst = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, dst, map);
				return dst;
			}
			// Any other value is shared with the original as it stands, such as an instance of a
			// class not marked Serializable or a Dictionary. Unity does not serialize such fields,
			// so its copy keeps the value the new component was constructed with.
			return value;
		}

		//-------------------------------------------------
		// Data assets

		/// <summary>
		/// Sets the serialized fields named in the JSON object.
		/// </summary>
		internal static void Populate(object obj, JsonElement json)
		{
			foreach (FieldInfo field in SerializedFields(obj.GetType()))
			{
				JsonElement value;
				if (json.TryGetProperty(field.Name, out value))
				{
					field.SetValue(obj, Read(value, field.FieldType));
				}
			}
		}

		private static object Read(JsonElement json, Type type)
		{
			if (type == typeof(string)) return json.GetString();
			if (type == typeof(int)) return json.GetInt32();
			if (type == typeof(float)) return json.GetSingle();
			if (type == typeof(bool)) return json.GetBoolean();
			if (type.IsEnum) return Enum.ToObject(type, json.GetInt32());
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), json.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in json.EnumerateArray())
				{
					array.SetValue(Read(item, type.GetElementType()), i++);
				}
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in json.EnumerateArray())
				{
					list.Add(Read(item, type.GetGenericArguments()[0]));
				}
				return list;
			}
			object obj = Activator.CreateInstance(type, true);
			Populate(obj, json);
			return obj;
		}
	}
}
