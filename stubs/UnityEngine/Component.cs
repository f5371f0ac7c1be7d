// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): lifecycle messages and
// coroutines (IEnumerator, null, WaitForSeconds, nested routines, start/stop by method name).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public new string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, value, options); }

        /// <summary>What the screen shows of this component, or null for nothing.</summary>
        protected internal virtual string Shown() { return null; }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            var b = this as MonoBehaviour;
            if (b != null) { b.Sleep(); if (b.awake) PlayerLoop.Call(b, "OnDestroy", null, false); }
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                var b = this as MonoBehaviour;
                if (b == null || !gameObject.inScene || !gameObject.activeInHierarchy) return;
                if (value) b.Wake(); else b.Sleep();
            }
        }
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, onEnabled, started;

        internal void Wake()
        {
            if (!awake) { awake = true; PlayerLoop.Call(this, "Awake", null, false); }
            if (enabled && !onEnabled && !destroyed && gameObject.activeInHierarchy)
            {
                onEnabled = true;
                PlayerLoop.Call(this, "OnEnable", null, false);
                if (!started) PlayerLoop.startQueue.Add(this);
            }
        }

        internal void Sleep()
        {
            if (!onEnabled) return;
            onEnabled = false;
            PlayerLoop.Call(this, "OnDisable", null, false);
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = PlayerLoop.Find(GetType(), methodName, value, true);
            if (m == null) throw new MissingMethodException(GetType().Name, methodName);
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { PlayerLoop.Arg(value, m) });
            return Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
                throw new InvalidOperationException("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            var c = new Coroutine(this, routine, methodName);
            if (c.Step()) PlayerLoop.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
        public void StopCoroutine(IEnumerator routine) { Stop(c => c.Runs(routine)); }
        public void StopCoroutine(Coroutine routine) { Stop(c => c == routine); }
        public void StopAllCoroutines() { Stop(c => true); }

        void Stop(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in PlayerLoop.coroutines.Where(c => c.owner == this && which(c)).ToList())
                c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float resumeAt;
        Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine) { return stack.Contains(routine); }

        internal bool Ready { get { return Time.time >= resumeAt && (waitFor == null || waitFor.done); } }

        /// <summary>Runs the routine to its next yield; false once it has ended.</summary>
        internal bool Step()
        {
            waitFor = null;
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object cur = top.Current;
                var nested = cur as IEnumerator;
                if (nested != null) { stack.Push(nested); continue; }
                var wait = cur as WaitForSeconds;
                if (wait != null) resumeAt = Time.time + wait.seconds;
                // Only WaitForSeconds and a yielded Coroutine hold the routine back here; any
                // other yielded object, such as an AsyncOperation, resumes on the next frame,
                // while Unity waits until that operation has finished.
                waitFor = cur as Coroutine;
                return true;
            }
            done = true;
            return false;
        }
    }
}
