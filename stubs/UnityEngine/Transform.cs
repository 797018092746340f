// Stand-in for Unity's engine (UnityEngine.dll): Transform, Vector3, Mathf and Camera. Positions are world
// positions (no parent offsets); rotations are Euler angles in degrees, applied z, then x, then y, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 eulerAngles;

        public Vector3 position { get; set; }

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 forward
        {
            get { return Direction(new Vector3(0, 0, 1)); }
        }

        internal Vector3 right
        {
            get { return Direction(new Vector3(1, 0, 0)); }
        }

        internal Vector3 up
        {
            get { return Direction(new Vector3(0, 1, 0)); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        /// <summary>
        /// This stub matches only direct children by their exact name. Unity's lookup also follows
        /// slash-separated paths into deeper children.
        /// </summary>
        public Transform FindChild(string name)
        {
            return children.Find(c => c.name == name);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
            if (flat > 0 || d.y != 0)
            {
                localEulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * Mathf.Rad2Deg), (float)(Math.Atan2(d.x, d.z) * Mathf.Rad2Deg), 0);
            }
        }

        public void Translate(float x, float y, float z)
        {
            position = position + right * x + up * y + forward * z;
        }

        /// <summary>
        /// This stub adds the angles to the stored Euler angles. Unity composes the turn with the
        /// current rotation about the local axes, so the results can differ once more than one axis
        /// has turned.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers.x, eulers.y, eulers.z);
        }

        Vector3 Direction(Vector3 v)
        {
            double x = eulerAngles.x / Mathf.Rad2Deg, y = eulerAngles.y / Mathf.Rad2Deg, z = eulerAngles.z / Mathf.Rad2Deg;
            double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z), y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z);
            double y2 = y1 * Math.Cos(x) - v.z * Math.Sin(x), z2 = y1 * Math.Sin(x) + v.z * Math.Cos(x);
            return new Vector3((float)(x1 * Math.Cos(y) + z2 * Math.Sin(y)), (float)y2, (float)(z2 * Math.Cos(y) - x1 * Math.Sin(y)));
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt(Dot(a - b, a - b));
        }

        internal static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }
    }

    public static class Mathf
    {
        internal const float Rad2Deg = (float)(180 / Math.PI);

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float DeltaAngle(float current, float target)
        {
            float delta = (target - current) % 360;
            if (delta > 180)
            {
                delta -= 360;
            }
            else if (delta <= -180)
            {
                delta += 360;
            }
            return delta;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The field of view is fixed at 60 degrees in this stub. A Unity camera uses its own
        /// fieldOfView, which is 60 only by default.
        /// </summary>
        const float FieldOfView = 60;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = position.z * (float)Math.Tan(FieldOfView / 2 / Mathf.Rad2Deg);
            float halfWidth = halfHeight * Screen.width / Screen.height;
            return transform.position + transform.forward * position.z
                + transform.right * ((position.x / Screen.width * 2 - 1) * halfWidth)
                + transform.up * ((position.y / Screen.height * 2 - 1) * halfHeight);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This stub has a fixed 1280 by 720 screen. Unity reports the size of the actual display
        /// or window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }
}
