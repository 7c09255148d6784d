// Stand-in for the Unity engine's built-in components and assets. Nothing is rendered: Camera,
// Light, Animation, Renderer, Material, Texture2D, ParticleEmitter and Gizmos keep their values; a
// ParticleAnimator ends its object after the particles' life.
// Sound prints "[sound] clip" while AudioListener.volume is above 0.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A named placeholder for a sound.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>A named placeholder for a material.</summary>
	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	/// <summary>A named, blank placeholder for an image.</summary>
	public class Texture2D : Object
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class Camera : Behaviour
	{
		public float fov = 60f;
		public float orthographicSize = 5f;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.tag == "MainCamera" && go.activeInHierarchy && c.enabled)
						return c;
				}
				return null;
			}
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEnergy = 1f;
	}

	/// <summary>With autodestruct, its object goes once the emitter's particles have lived out their
	/// life (maxEnergy), as a one-shot effect's part does.</summary>
	public class ParticleAnimator : MonoBehaviour
	{
		public bool autodestruct;
		float age;

		void Update()
		{
			age += Time.deltaTime;
			ParticleEmitter emitter = GetComponent<ParticleEmitter>();
			if (autodestruct && emitter != null && age >= emitter.maxEnergy)
				Destroy(gameObject);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;

		static void Print(AudioClip sound)
		{
			if (AudioListener.volume > 0 && sound != null)
				Console.WriteLine("[sound] " + sound.name);
		}

		/// <summary>Plays the clip until Stop.</summary>
		public void Play()
		{
			isPlaying = clip != null;
			Print(clip);
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip sound) { Print(sound); }

		public void PlayOneShot(AudioClip sound, float volumeScale) { Print(sound); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	/// <summary>A Java object on the device, here a .NET object the stand-ins wrap: a list answers
	/// "size" and "get", and fields are read by name from a dictionary.</summary>
	public class AndroidJavaObject
	{
		readonly object target;

		public AndroidJavaObject(object target) { this.target = target; }

		public T Call<T>(string methodName, params object[] args)
		{
			if (target is IList list)
			{
				if (methodName == "size")
					return (T)(object)list.Count;
				if (methodName == "get")
					return Wrap<T>(list[Convert.ToInt32(args[0])]);
			}
			throw new InvalidOperationException("no Java method " + methodName);
		}

		public T Get<T>(string fieldName)
		{
			if (target is IDictionary<string, object> fields && fields.TryGetValue(fieldName, out object value))
				return Wrap<T>(value);
			throw new InvalidOperationException("no Java field " + fieldName);
		}

		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(value);
			return (T)Convert.ChangeType(value, typeof(T));
		}
	}
}
