// Stand-in for the Unity engine: the frame loop that Unity runs, reduced to what the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames for a host: sends the life-cycle messages by name, resumes coroutines and
    /// carries out Destroy at the end of each frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static double Clock;

        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly List<Object> _doomed = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static long _frame;

        /// <summary>
        /// True once a script has called Application.Quit.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Runs one frame of the given length: keysDown go down in it, keysHeld stay down, the wheel
        /// turns by scroll, and clicked, if given, has the left button go down over it.
        /// </summary>
        public static void RunFrame(float deltaTime, IEnumerable<KeyCode> keysDown = null,
            IEnumerable<KeyCode> keysHeld = null, float scroll = 0f, GameObject clicked = null)
        {
            _frame++;
            Clock += deltaTime;
            Time.deltaTime = deltaTime;
            Input.Down = new HashSet<KeyCode>(keysDown ?? Enumerable.Empty<KeyCode>());
            Input.Held = new HashSet<KeyCode>(Input.Down.Concat(keysHeld ?? Enumerable.Empty<KeyCode>()));
            Input.mouseScrollDelta = new Vector2(0, scroll);
            Input.LeftButtonDown = clicked != null;

            var behaviours = Objects.Where(o => o.activeSelf).SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.Started))
            {
                behaviour.Started = true;
                Send(behaviour, "Start");
            }
            if (clicked != null)
            {
                foreach (var behaviour in clicked.Components.OfType<MonoBehaviour>().ToList())
                    Send(behaviour, "OnMouseOver");
            }
            foreach (var behaviour in behaviours)
                Send(behaviour, "Update");

            foreach (var routine in _routines.ToList())
            {
                if (routine.Owner == null || !routine.Owner.gameObject.activeSelf)
                    _routines.Remove(routine);
                else if (routine.AfterFrame < _frame && Clock >= routine.ResumeAt && !Step(routine))
                    _routines.Remove(routine);
            }

            foreach (var doomed in _doomed.ToList())
                DestroyNow(doomed);
            _doomed.Clear();
        }

        internal static void Doom(Object target)
        {
            _doomed.Add(target);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { Owner = owner, Body = body };
            if (Step(routine))
                _routines.Add(routine);
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            _routines.RemoveAll(routine => routine.Owner == owner);
        }

        /// <summary>
        /// Awake once, then OnEnable, as when a component becomes active.
        /// </summary>
        internal static void Wake(Component component)
        {
            if (!(component is MonoBehaviour behaviour))
                return;
            if (!behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        /// <summary>
        /// Calls the named message on the component if its class has one, public or not.
        /// </summary>
        internal static void Send(Component target, string message)
        {
            var key = (target.GetType(), message);
            if (!_messages.TryGetValue(key, out var method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                _messages[key] = method;
            }
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static bool Step(Routine routine)
        {
            if (!routine.Body.MoveNext())
                return false;
            routine.AfterFrame = _frame;
            routine.ResumeAt = Clock + ((routine.Body.Current as WaitForSecondsRealtime)?.waitTime ?? 0);
            return true;
        }

        private static void DestroyNow(Object target)
        {
            if (target.Destroyed)
                return;
            if (target is GameObject gameObject)
            {
                foreach (var child in Objects.Where(o => o.transform.Parent == gameObject.transform).ToList())
                    DestroyNow(child);
                foreach (var component in gameObject.Components.ToList())
                    DestroyNow(component);
                Objects.Remove(gameObject);
            }
            else if (target is Component component)
            {
                if (component.gameObject.activeSelf)
                    Send(component, "OnDisable");
                component.gameObject.Components.Remove(component);
            }
            target.Destroyed = true;
        }

        /// <summary>
        /// A running coroutine and when it may go on.
        /// </summary>
        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public long AfterFrame;
            public double ResumeAt;
        }
    }
}
