// Stand-in for UnityEngine coroutine types: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation (engine not available here).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal Coroutine nestedIn;
		internal bool finished;
		internal object wait;
		internal Coroutine waitingOn;
		internal int waitFrame;
		internal double waitUntil;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public virtual void Reset()
		{
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// In this stub the operation is always done and progress is always 1, while in Unity both
		/// follow a load that is still running.
		/// </summary>
		public virtual bool isDone
		{
			get { return true; }
		}

		public virtual float progress
		{
			get { return 1f; }
		}
	}
}
