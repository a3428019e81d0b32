// Stand-in for the Unity engine (MonoBehaviour, coroutines, yield instructions): plain scheduler driven by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, value == null ? null : new[] { value }), methodName);
        }
        public void StopCoroutine(Coroutine routine) { if (!(routine is null)) routine.Stop(); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.MethodName == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
        public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>A running routine: a stack of nested IEnumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly string MethodName;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object wait;
        private double waitUntil;
        private long waitFrame;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            Owner = owner; MethodName = methodName;
            stack.Push(root);
        }

        internal void Stop() { Done = true; stack.Clear(); }

        // Whether what the routine waits for is over (checked in the coroutine step of a later frame).
        private bool Ready()
        {
            if (Engine.Frame <= waitFrame) return false;
            switch (wait)
            {
                case WaitForSeconds w: return Engine.Time >= waitUntil - 1e-6;
                case Coroutine c: return c.Done;
                case AsyncOperation a: return a.isDone;
                case CustomYieldInstruction y: return !y.keepWaiting;
                default: return true;
            }
        }

        internal void Resume(bool first)
        {
            if (Done || (!first && !Ready())) return;
            wait = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                // An exception from the routine ends it and is thrown on to whatever called this
                // step. Unity instead logs the exception and stops only that coroutine.
                try { more = top.MoveNext(); }
                catch { Stop(); throw; }
                if (Done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                waitFrame = Engine.Frame;
                if (y is CustomYieldInstruction cy) { if (cy.keepWaiting) { wait = cy; return; } continue; }
                if (y is Coroutine co) { if (!co.Done) { wait = co; return; } continue; }
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds ws) waitUntil = Engine.Time + ws.seconds;
                wait = y;
                return;
            }
            Done = true;
        }
    }
}
