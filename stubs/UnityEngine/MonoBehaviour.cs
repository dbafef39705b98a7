// Stand-in for the Unity engine (scripts and coroutines): only the members the game and the
// example call, behaving as the Unity 4 manual describes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal bool mDone;
		internal float mResumeTime;
		internal Coroutine mWaitFor;
		internal int mLastStepFrame = -1;

		/// <summary>Runs until the next yield; false once the routine has ended.</summary>
		internal void Step()
		{
			mLastStepFrame = EngineLoop.FrameCount;
			mWaitFor = null;
			while (mStack.Count > 0)
			{
				IEnumerator top = mStack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { EngineLoop.Report(e); more = false; mStack.Clear(); break; }
				if (!more) { mStack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator) { mStack.Push((IEnumerator)current); continue; }
				if (current is WaitForSeconds) { mResumeTime = Time.time + ((WaitForSeconds)current).mSeconds; return; }
				if (current is Coroutine) { mWaitFor = (Coroutine)current; return; }
				mResumeTime = 0;
				return;
			}
			mDone = true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool mAwoken;
		[NonSerialized] internal bool mStarted;
		[NonSerialized] internal bool mOnEnableCalled;
		[NonSerialized] internal List<Coroutine> mCoroutines = new List<Coroutine>();
		[NonSerialized] internal List<Invocation> mInvokes = new List<Invocation>();

		internal sealed class Invocation
		{
			public string Method;
			public float Due;
			public float Rate;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { mOwner = this };
			c.mStack.Push(routine);
			mCoroutines.Add(c);
			EngineLoop.AddCoroutine(c);
			c.Step();
			return c;
		}

		/// <summary>
		/// Internal here, while Unity's StopAllCoroutines is public, so game scripts cannot call
		/// it.
		/// </summary>
		internal void StopAllCoroutines()
		{
			foreach (Coroutine c in mCoroutines) c.mDone = true;
			mCoroutines.Clear();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			mInvokes.Add(new Invocation { Method = methodName, Due = Time.time + time, Rate = repeatRate });
		}

	}
}
