// Stand-in for the Unity engine (UnityEngine): MonoBehaviour messages and coroutines, run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.awoken)
                {
                    if (value) mb.Send("OnEnable"); else mb.Send("OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeTime;
        internal int resumeFrame;
        internal Coroutine waitingFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        // Runs until the next yield that waits; nested enumerators run to their end first.
        internal void Step()
        {
            while (!done)
            {
                if (waitingFor != null)
                {
                    if (!waitingFor.done) return;
                    waitingFor = null;
                }
                if (Time.frameCount < resumeFrame || Time.time < resumeTime - 0.0001f) return;
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                resumeFrame = Time.frameCount + 1; // null and the rest: the next frame
                if (current is WaitForSeconds wait) resumeTime = Time.time + wait.seconds;
                if (current is Coroutine other) waitingFor = other;
                return;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableSent, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal void Send(string message)
        {
            MethodInfo m = null;
            for (Type t = GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            if (m == null) return;
            object result = m.Invoke(this, null);
            if (result is IEnumerator routine) StartCoroutine(routine);
        }

        internal void Activate()
        {
            if (!Host.behaviours.Contains(this)) Host.behaviours.Add(this);
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (gameObject.activeInHierarchy && enabled && !enableSent)
            {
                enableSent = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            coroutines.Clear();
            if (enableSent)
            {
                enableSent = false;
                Send("OnDisable");
            }
        }

        internal override Component CloneComponent()
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneComponent();
            copy.awoken = copy.enableSent = copy.started = false;
            copy.coroutines = new List<Coroutine>();
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                // Unity logs this error and returns null; here the caller gets a Coroutine that is
                // never stepped, so its done flag stays false.
                return c;
            }
            coroutines.Add(c);
            c.Step();
            if (c.done) coroutines.Remove(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            coroutines.RemoveAll(c => c.routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            coroutines.Remove(routine);
        }

        public void StopAllCoroutines() { coroutines.Clear(); }

        internal void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!coroutines.Contains(c)) continue;
                c.Step();
                if (c.done) coroutines.Remove(c);
            }
        }
    }
}
