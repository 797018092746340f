// Stand-in for Unity's engine (UnityEngine.dll): Object, GameObject, Component, Behaviour and MonoBehaviour,
// with the lifecycle calls that the loop in Engine.cs makes.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Destroys at once in this stub, unlike Unity, which delays destruction until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            // In this stub only this object's own behaviours are woken or disabled, unlike Unity,
            // which also sends OnEnable or OnDisable to the behaviours of its children.
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b)
                {
                    if (value)
                    {
                        Engine.Wake(b);
                    }
                    else if (b.awoken && b.enabled)
                    {
                        Engine.Call(b, "OnDisable");
                    }
                }
            }
            if (!value)
            {
                Engine.StopCoroutines(c => c.owner.gameObject == this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (active && c is Behaviour b)
            {
                Engine.Wake(b);
            }
            return c;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!active)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                // In this stub there is no error when no component has the method, unlike Unity,
                // whose default SendMessageOptions.RequireReceiver logs one.
                Engine.Call(c, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(g => g.active && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // In this stub a tag that is not defined just finds nothing and gives null, unlike
            // Unity, which throws for an undefined tag.
            return Engine.objects.Find(g => g.active && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                if (awoken && gameObject.activeSelf)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, value), methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutines(c => c == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(c => c.owner == this && c.name == methodName);
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, -1);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, name = methodName, due = Engine.scaledTime + time, repeat = repeatRate, frame = Engine.frame });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class HideInInspector : System.Attribute
    {
    }
}
