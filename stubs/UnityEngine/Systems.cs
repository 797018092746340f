// Stand-in for Unity's engine (UnityEngine.dll): the static services the scripts call (Time, Random, Debug,
// PlayerPrefs, Resources, Application, SceneManager, QualitySettings, Physics).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// In this stub the values are held in memory only and are lost when the program ends,
        /// unlike Unity, which stores them persistently.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static string loadedLevelName
        {
            // In this stub this gives "Scene " followed by the index, unlike Unity, which returns
            // the scene's name.
            get { return "Scene " + loadedLevel; }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public enum ShadowResolution
    {
        Low,
        Medium,
        High,
        VeryHigh
    }

    public static class QualitySettings
    {
        public static ShadowResolution shadowResolution;
    }

    public struct RaycastHit
    {
        public float distance { get; internal set; }

        public Collider collider { get; internal set; }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Every active object's Collider counts as a sphere of radius 0.5 at its position; those that the cast
        /// starts inside are left out.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction * (1 / (float)Math.Sqrt(Vector3.Dot(direction, direction)));
            float reach = radius + 0.5f;
            foreach (GameObject g in Engine.objects)
            {
                Collider collider = g.GetComponent<Collider>();
                Vector3 offset = origin - g.transform.position;
                float b = Vector3.Dot(offset, d), c = Vector3.Dot(offset, offset) - reach * reach;
                if (g.activeSelf && collider && c > 0 && b * b >= c)
                {
                    float distance = -b - (float)Math.Sqrt(b * b - c);
                    if (distance >= 0 && distance <= maxDistance && (!hitInfo.collider || distance < hitInfo.distance))
                    {
                        hitInfo = new RaycastHit { distance = distance, collider = collider };
                    }
                }
            }
            return hitInfo.collider;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// There are no scene files: the loaded scene's objects are destroyed, and the host builds the next.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // In this stub the objects are destroyed at once, unlike Unity, whose LoadScene
            // completes in the next frame.
            foreach (GameObject g in Engine.objects.ToArray())
            {
                Object.Destroy(g);
            }
            Application.loadedLevel = sceneBuildIndex;
        }
    }
}
