// Stand-in for Unity's MonoBehaviour: coroutines and Invoke on the engine's frame loop, and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator aRoutine) { return Engine.StartCoroutine(this, aRoutine); }
        public void StopCoroutine(Coroutine aRoutine) { if (aRoutine != null) aRoutine.m_stopped = true; }
        public void StopCoroutine(IEnumerator aRoutine) { Engine.StopCoroutines(this, aRoutine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }

        public void Invoke(string aMethod, float aTime) { Engine.AddInvoke(this, aMethod, aTime, -1f); }
        public void InvokeRepeating(string aMethod, float aTime, float aRepeatRate) { Engine.AddInvoke(this, aMethod, aTime, aRepeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string aMethod) { Engine.CancelInvoke(this, aMethod); }
        public bool IsInvoking(string aMethod) { return Engine.IsInvoking(this, aMethod); }

        public static void print(object aMessage) { Debug.Log(aMessage); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal bool m_done;
        internal bool m_stopped;
        internal object m_waitFor;
        internal float m_resumeAt;
        internal Coroutine m_parent;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float aSeconds) { m_seconds = aSeconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float m_until;
        public WaitForSecondsRealtime(float aSeconds) { m_until = Time.realtimeSinceStartup + aSeconds; }
        public override bool keepWaiting { get { return Time.realtimeSinceStartup < m_until; } }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> aPredicate) { m_predicate = aPredicate; }
        public override bool keepWaiting { get { return !m_predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> aPredicate) { m_predicate = aPredicate; }
        public override bool keepWaiting { get { return m_predicate(); } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_isDone;
        public bool isDone { get { return m_isDone; } }
        public float progress { get { return m_isDone ? 1f : 0.9f; } }
        public bool allowSceneActivation = true;
        public int priority;
        public event Action<AsyncOperation> completed;
        internal void Complete() { m_isDone = true; completed?.Invoke(this); }
    }
}
