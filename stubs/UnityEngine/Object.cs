// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and the attributes the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>A destroyed object compares equal to null and converts to false.</summary>
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			if (other == null)
				return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// Gives the short type name, where Unity gives the full one with its namespace, as in
		/// "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroys the object or component at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool keepOnLoad;
		[NonSerialized] internal bool registered;
				public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		/// <summary>As in the engine version the scripts were written for, an object's active flag is
		/// its own: an inactive parent does not hide its active children, and SetActiveRecursively
		/// sets the flag on all of them.</summary>
		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed; }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value || destroyed)
				return;
			activeSelf = value;
			if (value) Lifecycle.Activate(this);
			else Lifecycle.Deactivate(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type type = Lifecycle.FindType(className);
			if (type == null)
				throw new ArgumentException("no component type named " + className);
			return AddComponent(type);
		}

		/// <summary>Creates the component with its non-public constructor and, on an active object,
		/// runs Awake and OnEnable at once.</summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Lifecycle.FillSerializedDefaults(c);
			components.Add(c);
			if (activeInHierarchy && registered && !Engine.Loading)
				Lifecycle.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t)
					return t;
			return null;
		}

		/// <summary>Searches this object first, then its active children, depth first.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			// Unity returns only components found on active objects, but this stub returns a
			// component of this object even when the object itself is inactive, and checks only
			// the children for being active.
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform.children)
			{
				if (!child.gameObject.activeInHierarchy)
					continue;
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the method on every script of this object that has it.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m && !c.destroyed)
					Lifecycle.Send(m, methodName, value == null ? null : new[] { value });
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		// Shortcuts to the object's built-in components.
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		[NonSerialized] GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }

		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }
		public AudioSource audio { get { return owner.audio; } }
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool enabledState = true;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool onEnableCalled;
		[NonSerialized] internal bool started;

		/// <summary>Switching it runs OnEnable or OnDisable on an awake script of an active object.</summary>
		public bool enabled
		{
			get { return enabledState; }
			set
			{
				if (enabledState == value)
					return;
				enabledState = value;
				if (this is MonoBehaviour m && awoken && gameObject.activeInHierarchy)
				{
					if (value) Lifecycle.Enable(m);
					else Lifecycle.Disable(m);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutines.Start(this, routine);
		}

		/// <summary>Starts the coroutine method of that name on this script.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Lifecycle.FindMethod(GetType(), methodName, 0);
			if (method == null)
				throw new ArgumentException("no coroutine named " + methodName + " on " + GetType().Name);
			return StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
