// Stand-in for the Unity engine's coroutines: `yield return null` waits a frame, WaitForSeconds
// counts scaled time, and a coroutine stops with its object.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		/// <summary>The coroutine runs to its first yield at once.</summary>
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			running.Add(c);
			Step(c);
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in running)
				if (c.owner == (object)owner)
					c.done = true;
			running.RemoveAll(c => c.done);
		}

		internal static void Advance()
		{
			foreach (Coroutine c in running.ToArray())
				if (!c.done && Engine.frameCount >= c.resumeFrame && Time.time >= c.resumeAt)
					Step(c);
			running.RemoveAll(c => c.done);
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					return;
				}
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e)
				{
					Debug.LogException(e);
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
						c.done = true;
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				// Any other yielded value, a Coroutine among them, only waits one frame here,
				// whereas Unity waits for a yielded Coroutine to finish before going on.
				c.resumeFrame = Engine.frameCount + 1;
				c.resumeAt = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
				return;
			}
		}
	}
}
