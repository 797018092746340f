// Stand-in for Unity's engine (UnityEngine.dll and its UI module): the components that the scripts only set and
// read, with the little behaviour that they rest on (Animator states, NavMeshAgent motion, WWW downloads).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class CapsuleCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("PlayOneShot " + (clip ? clip.name : "none"));
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= positions.Length)
            {
                Array.Resize(ref positions, index + 1);
            }
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return name == state;
        }
    }

    public class Animator : Behaviour
    {
        string state;

        public bool applyRootMotion;

        public void Play(string stateName)
        {
            state = stateName;
        }

        /// <summary>
        /// In this stub the state switches at once and transitionDuration is ignored, unlike Unity,
        /// which blends into the new state over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            state = stateName;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which sets the trigger parameter for the
        /// controller's transitions.
        /// </summary>
        public void SetTrigger(string name)
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(state);
        }
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;

        public float speed;
        public float stoppingDistance;

        public float remainingDistance
        {
            get { return destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : float.PositiveInfinity; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>
        /// In this stub the agent moves straight toward the destination at speed, with no path,
        /// acceleration or obstacles, unlike Unity's agent, which follows a NavMesh path.
        /// </summary>
        void Update()
        {
            float distance = remainingDistance;
            if (destination.HasValue && distance > stoppingDistance)
            {
                transform.position = transform.position + (destination.Value - transform.position) * (Math.Min(speed * Time.deltaTime, distance) / distance);
            }
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        internal byte[] bytes;
    }

    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = client.GetByteArrayAsync(url);
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string error
        {
            get { return download.IsFaulted ? download.Exception.InnerException.Message : null; }
        }

        public Texture2D texture
        {
            get { return new Texture2D { name = "", bytes = download.IsCompletedSuccessfully ? download.Result : new byte[0] }; }
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Dropdown : Behaviour
    {
        public int value;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}
