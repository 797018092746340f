// Stand-in for Unity's player loop: Engine.Step is the one call outside Unity's API. The host makes it once a
// frame; it runs Start, FixedUpdate and Update, then due Invokes and coroutines, on scaled or real time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string name;
            public double due;
            public float repeat;
            public int frame;
        }

        internal const double Epsilon = 1e-4;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int frame;
        internal static double scaledTime, realTime;

        public static void Step(float seconds)
        {
            frame++;
            realTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            scaledTime += Time.deltaTime;

            foreach (Behaviour b in Live())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // In this stub FixedUpdate runs once per Step with the frame's deltaTime, unlike
            // Unity, which runs it zero or more times a frame on a fixed timestep, with deltaTime
            // equal to fixedDeltaTime.
            foreach (string callback in new[] { "FixedUpdate", "Update" })
            {
                foreach (Behaviour b in Live())
                {
                    if (b.started && Live(b))
                    {
                        Call(b, callback);
                    }
                }
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.frame < frame && scaledTime >= i.due - Epsilon && invokes.Remove(i))
                {
                    if (i.repeat >= 0)
                    {
                        i.due += i.repeat;
                        invokes.Add(i);
                    }
                    Call(i.owner, i.name);
                }
            }
            foreach (bool endOfFrame in new[] { false, true })
            {
                foreach (Coroutine c in coroutines.ToArray())
                {
                    if (c.Ready(endOfFrame))
                    {
                        c.MoveNext();
                    }
                }
            }
        }

        static List<Behaviour> Live()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject g in objects)
            {
                foreach (Component c in g.components)
                {
                    if (c is Behaviour b)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        static bool Live(Behaviour b)
        {
            // In this stub only the object's own activeSelf is checked, so behaviours under an
            // inactive parent still run, unlike Unity, which requires the whole hierarchy to be
            // active.
            return b && b.enabled && b.gameObject.activeSelf;
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled)
            {
                Call(b, "OnEnable");
            }
        }

        /// <summary>
        /// Calls the named method, public or not, with no parameter or with value; what it throws is logged, as
        /// Unity logs an exception in a script and goes on.
        /// </summary>
        internal static object Call(object target, string methodName, object value = null)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == methodName && count <= 1)
                    {
                        try
                        {
                            return m.Invoke(target, count == 0 ? null : new[] { value });
                        }
                        catch (TargetInvocationException e)
                        {
                            Debug.Log(e.InnerException);
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null)
            {
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            c.MoveNext();
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (match(c))
                {
                    c.stopped = true;
                    coroutines.Remove(c);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                }
                foreach (Transform child in g.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                g.transform.parent = null;
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            StopCoroutines(c => !c.owner);
            invokes.RemoveAll(i => !i.owner);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool stopped;
        object current;
        double due;
        int frame;

        internal bool Ready(bool endOfFrame)
        {
            if (stopped || current is WaitForEndOfFrame)
            {
                return !stopped && endOfFrame;
            }
            if (endOfFrame || frame == Engine.frame)
            {
                return false;
            }
            if (current is WaitForSeconds)
            {
                return Engine.scaledTime >= due - Engine.Epsilon;
            }
            if (current is WaitForSecondsRealtime)
            {
                return Engine.realTime >= due - Engine.Epsilon;
            }
            return !(current is WWW www) || www.isDone;
        }

        internal void MoveNext()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                more = false;
            }
            if (!more || stopped)
            {
                Engine.coroutines.Remove(this);
                return;
            }
            current = routine.Current;
            frame = Engine.frame;
            if (current is WaitForSeconds w)
            {
                due = Engine.scaledTime + w.seconds;
            }
            else if (current is WaitForSecondsRealtime r)
            {
                due = Engine.realTime + r.seconds;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
