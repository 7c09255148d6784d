// Stand-in for the Unity engine's script lifecycle: messages found by reflection (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy and the rest), activation, and Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>The message method of that name, looked for from the most derived class up.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				if (found != null)
					break;
			}
			methods[key] = found;
			return found;
		}

		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type type))
				return type;
			type = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
				.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
			types[name] = type;
			return type;
		}

		/// <summary>Calls the message if the script has it. An exception is printed, as the engine
		/// logs it, and the frame goes on.</summary>
		internal static object Send(MonoBehaviour script, string name, object[] args)
		{
			MethodInfo method = FindMethod(script.GetType(), name, args == null ? 0 : args.Length);
			if (method == null)
				return null;
			try
			{
				return method.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour m && !m.destroyed)
			{
				if (!m.awoken)
				{
					m.awoken = true;
					Send(m, "Awake", null);
				}
				if (m.enabled && !m.onEnableCalled && m.gameObject.activeInHierarchy && !m.destroyed)
					Enable(m);
			}
		}

		internal static void Enable(MonoBehaviour m)
		{
			m.onEnableCalled = true;
			Send(m, "OnEnable", null);
		}

		internal static void Disable(MonoBehaviour m)
		{
			if (!m.onEnableCalled)
				return;
			m.onEnableCalled = false;
			Send(m, "OnDisable", null);
		}

		/// <summary>The object has become active: its scripts wake.</summary>
		internal static void Activate(GameObject go)
		{
			if (!go.registered || Engine.Loading)
				return;
			foreach (Component c in go.components.ToArray())
				if (go.activeInHierarchy)
					Wake(c);
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.registered)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour m)
				{
					Disable(m);
					Coroutines.StopAll(m);
				}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly)
				return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly)
				return true;
			return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			// Nested containers such as List<List<int>> or int[][], and multidimensional arrays
			// such as int[,], count as serializable here; Unity serializes none of these.
			if (t.IsArray)
				return SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return SerializableType(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f))
						yield return f;
		}

		/// <summary>As the engine's serializer does, a new script's serialized arrays, lists and
		/// strings are empty rather than null.</summary>
		internal static void FillSerializedDefaults(Component c)
		{
			if (!(c is MonoBehaviour))
				return;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (f.GetValue(c) != null)
					continue;
				// A null field whose type is a [Serializable] class of the game's own stays null
				// here, whereas Unity's serializer gives it a new instance.
				if (f.FieldType == typeof(string))
					f.SetValue(c, "");
				else if (f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}
	}

	/// <summary>Instantiate: copies a GameObject with its children and components, and points the
	/// references that lay inside the original at their copies.</summary>
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject or a Component gets past this cast; any other Object, such as a
			// Material or an AudioClip, throws InvalidCastException, whereas Unity's Instantiate
			// copies such assets.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneObject(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform))
					foreach (FieldInfo f in Lifecycle.SerializedFields(from.GetType()))
						f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			Engine.RegisterTree(copy);
			foreach (GameObject go in map.Values.OfType<GameObject>())
				if (go.activeSelf)
					Lifecycle.Activate(go);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = Engine.Detached(() => new GameObject(source.name));
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.gameObject = copy;
				if (c is Behaviour b)
					((Behaviour)clone).enabledState = b.enabledState;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneObject(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
				childCopy.transform.localScale = child.localScale;
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Array array:
					Array copy = (Array)array.Clone();
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(Remap(copy.GetValue(i), map), i);
					return copy;
				case IList list when value.GetType().IsGenericType:
					IList listCopy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list)
						listCopy.Add(Remap(item, map));
					return listCopy;
				// An instance of a [Serializable] class of the game's own is shared by the
				// original and the copy here, whereas Unity gives the copy its own instance.
				default:
					return value;
			}
		}
	}
}
