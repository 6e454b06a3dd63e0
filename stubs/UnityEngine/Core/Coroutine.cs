// Stand-in for the Unity engine (not Unity's code): coroutines and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Step advances the routine once and records what it yielded (a frame, a Time.time deadline,
    /// end of frame, fixed update, or a coroutine or load to finish); Ready tells each phase of the
    /// frame when it may step again.
    /// </summary>
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Time, EndOfFrame, FixedUpdate, Other }
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoutine;
        internal Wait mWait;
        internal float mResumeAt;
        internal object mWaitOn;
        internal bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { mOwner = owner; mRoutine = routine; }

        internal void Stop() { mDone = true; mOwner.mCoroutines.Remove(this); }

        internal int mYieldFrame;

        /// <summary>Whether the coroutine may go on in this phase of the frame.</summary>
        internal bool Ready(Wait phase)
        {
            switch (mWait)
            {
                case Wait.EndOfFrame: return phase == Wait.EndOfFrame;
                case Wait.FixedUpdate: return phase == Wait.FixedUpdate;
                case Wait.Time: return phase == Wait.Frame && Time.frameCount > mYieldFrame && Time.time >= mResumeAt;
                case Wait.Other: return phase == Wait.Frame && (mWaitOn is Coroutine inner ? inner.mDone : ((AsyncOperation)mWaitOn).isDone);
                default: return phase == Wait.Frame && Time.frameCount > mYieldFrame;
            }
        }

        internal void Step()
        {
            if (mDone) return;
            bool more;
            try { more = mRoutine.MoveNext(); }
            catch (Exception e) { Stop(); Debug.LogException(e); return; }
            if (!more) { Stop(); return; }
            object y = mRoutine.Current;
            mWaitOn = null;
            mYieldFrame = Time.frameCount;
            mWait = Wait.Frame;
            switch (y)
            {
                case WaitForSeconds w: mWait = Wait.Time; mResumeAt = Time.time + w.mSeconds; break;
                case WaitForEndOfFrame _: mWait = Wait.EndOfFrame; break;
                case WaitForFixedUpdate _: mWait = Wait.FixedUpdate; break;
                case Coroutine _: case AsyncOperation _: mWait = Wait.Other; mWaitOn = y; break;
                case IEnumerator inner: mWait = Wait.Other; mWaitOn = mOwner.StartCoroutine(inner); break;
            }
        }
    }
}
