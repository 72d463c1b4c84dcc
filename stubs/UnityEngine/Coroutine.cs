// Stand-in for UnityEngine.Coroutine and WaitForSeconds (the Unity engine is not available here):
// a running iterator that the engine resumes each frame, after its wait in scaled time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour Owner;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal string MethodName;
        internal float WaitUntil = -1f;
        internal int ResumeFrame;
        internal Coroutine WaitingOn;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Stack.Push(routine);
            // Iterator classes are named "<Method>d__N" by the compiler.
            string n = routine.GetType().Name;
            // Unlike Unity, where StopCoroutine(string) stops only coroutines started by name,
            // this stub lets StopCoroutine stop any coroutine whose iterator method has the name
            // kept here.
            MethodName = n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n;
        }

        /// <summary>Runs the iterator until its next yield.</summary>
        internal void Step()
        {
            while (!Done)
            {
                IEnumerator top = Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); Done = true; return; }
                if (!more)
                {
                    Stack.Pop();
                    if (Stack.Count == 0) Done = true;
                    continue;
                }
                object y = top.Current;
                WaitUntil = -1f; WaitingOn = null; ResumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) { WaitUntil = Time.time + w.Seconds; return; }
                if (y is IEnumerator nested) { Stack.Push(nested); continue; }
                if (y is Coroutine c) { WaitingOn = c; return; }
                return;
            }
        }

        internal bool Ready()
        {
            if (WaitingOn != null) return WaitingOn.Done;
            if (WaitUntil >= 0f) return Time.time >= WaitUntil;
            return Time.frameCount >= ResumeFrame;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }
}
