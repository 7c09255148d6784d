// Stand-in for the Unity engine's player loop, levels and resources. Engine is the host's side:
// the example registers levels and resources through it and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static List<Action> posted = new List<Action>();
		static int detached;
		static string pendingLevel;
		static AsyncOperation pendingOperation;
		static float loadTimeLeft;
		static float fixedTime;

		/// <summary>The real seconds an asynchronous load takes while the current level runs on.</summary>
		const float AsyncLoadTime = 1f;

		/// <summary>True while a level's objects are being built: their scripts wake once it is done.</summary>
		internal static bool Loading { get; private set; }

		public static int frameCount { get; private set; }

		/// <summary>How many levels have loaded since the start.</summary>
		public static int levelLoads { get; private set; }

		/// <summary>Registers a level; its index is the order of registration.</summary>
		public static void AddLevel(string name, Action build) { levels.Add((name, build)); }

		/// <summary>Makes an asset or prefab reachable through Resources.Load(path).</summary>
		public static void AddResource(string path, Object asset) { resources[path] = asset; }

		internal static Object Resource(string path) { return resources.TryGetValue(path, out Object o) ? o : null; }

		/// <summary>Builds objects that are not part of any scene (prefabs and assets): they never wake,
		/// update or show up in Find.</summary>
		public static T Detached<T>(Func<T> build)
		{
			detached++;
			try { return build(); }
			finally { detached--; }
		}

		internal static void Register(GameObject go)
		{
			if (detached > 0)
				return;
			go.registered = true;
			scene.Add(go);
		}

		internal static void RegisterTree(GameObject go)
		{
			Register(go);
			foreach (Transform child in go.transform.children)
				RegisterTree(child.gameObject);
		}

		/// <summary>The live objects of the scene, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return scene.Where(g => !g.destroyed).ToArray(); } }

		/// <summary>Runs the action at the start of the next frame, as a device's callbacks come.</summary>
		public static void Post(Action callback) { posted.Add(callback); }

		internal static void QueueDestroy(Object obj)
		{
			if (!destroyQueue.Contains(obj))
				destroyQueue.Add(obj);
		}

		internal static AsyncOperation RequestLevel(string name, bool async = false)
		{
			if (!levels.Any(l => l.name == name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return new AsyncOperation();
			}
			pendingLevel = name;
			pendingOperation = new AsyncOperation();
			loadTimeLeft = async ? AsyncLoadTime : 0;
			return pendingOperation;
		}

		internal static string LevelName(int index) { return index >= 0 && index < levels.Count ? levels[index].name : null; }

		/// <summary>Loads level 0, as the device does when the app starts.</summary>
		public static void Start()
		{
			pendingLevel = levels[0].name;
			LoadPendingLevel();
		}

		/// <summary>Runs one frame that lasts the given real time.</summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.BeginFrame(seconds);
			loadTimeLeft -= seconds;

			List<Action> callbacks = posted;
			posted = new List<Action>();
			foreach (Action callback in callbacks)
				Guard(callback);

			MonoBehaviour[] scripts = Scripts();
			foreach (MonoBehaviour m in scripts)
				if (Runs(m) && !m.started)
				{
					m.started = true;
					Lifecycle.Send(m, "Start", null);
				}

			fixedTime += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			while (Time.fixedDeltaTime > 0 && fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour m in Scripts())
					if (Runs(m) && m.started)
						Lifecycle.Send(m, "FixedUpdate", null);
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;

			foreach (MonoBehaviour m in Scripts())
				if (Runs(m) && m.started)
					Lifecycle.Send(m, "Update", null);

			Coroutines.Advance();
			Input.EndFrame();
			EndOfFrame();
		}

		static MonoBehaviour[] Scripts()
		{
			return scene.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).ToArray();
		}

		static bool Runs(MonoBehaviour m)
		{
			return !m.destroyed && m.enabled && m.awoken && m.gameObject.activeInHierarchy;
		}

		/// <summary>Sends a message to every running script, as the device does for focus changes.</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (MonoBehaviour m in Scripts())
				if (Runs(m))
					Lifecycle.Send(m, message, new[] { value });
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static void EndOfFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch)
					DestroyNow(o);
			}
			if (pendingLevel != null && loadTimeLeft <= 0.001f)
				LoadPendingLevel();
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy)
					Lifecycle.Deactivate(go);
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c, false);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				scene.Remove(go);
			}
			else if (o is Component c && !(c is Transform))
			{
				DestroyComponent(c, true);
				c.gameObject.components.Remove(c);
			}
		}

		static void DestroyComponent(Component c, bool disable)
		{
			if (c is MonoBehaviour m)
			{
				if (disable)
					Lifecycle.Disable(m);
				Coroutines.StopAll(m);
				if (m.awoken)
					Lifecycle.Send(m, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		/// <summary>Objects not kept by DontDestroyOnLoad go, the host builds the new level, and its
		/// scripts wake once all of it is there.</summary>
		static void LoadPendingLevel()
		{
			string name = pendingLevel;
			AsyncOperation operation = pendingOperation;
			pendingLevel = null;
			pendingOperation = null;
			foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray())
				DestroyNow(go);
			destroyQueue.Clear();
			int index = levels.FindIndex(l => l.name == name);
			levelLoads++;
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Loading = true;
			try { levels[index].build(); }
			finally { Loading = false; }
			foreach (GameObject go in scene.Where(g => g.activeSelf).ToArray())
				Lifecycle.Activate(go);
			if (operation != null)
				operation.isDone = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void BeginFrame(float seconds)
		{
			deltaTime = seconds * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
	}

	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; }

		/// <summary>The host's network connection.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string dataPath { get { return System.IO.Path.Combine(AppContext.BaseDirectory, "Data"); } }

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void LoadLevel(int index) { Engine.RequestLevel(Engine.LevelName(index) ?? index.ToString()); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLevel(name, true); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.Resource(path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
		public static void LogError(object message) { Console.WriteLine("[error] " + message); }

		internal static void LogException(Exception e)
		{
			string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
			Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message + (at == null ? "" : " " + at));
		}
	}
}
