// Stand-in for the Unity engine: the values, components and static helpers that the game's scripts call.
using System;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Header : Attribute
    {
        public Header(string header)
        {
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public static Vector3 operator *(float f, Vector3 v) => v * f;
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public Vector3 eulerAngles
        {
            // Unity's eulerAngles can also be read; this stub only sets it.
            set => this = Euler(value);
        }

        // Unity's order: z, then x, then y
        internal static Quaternion Euler(Vector3 e) => Axis(0, 1, 0, e.y) * Axis(1, 0, 0, e.x) * Axis(0, 0, 1, e.z);

        private static Quaternion Axis(float x, float y, float z, float degrees)
        {
            float sin = MathF.Sin(degrees * MathF.PI / 360);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(degrees * MathF.PI / 360));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in this stub, whereas Unity's deltaTime varies with each frame's real
        /// duration.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        public static bool GetKey(string name) => Engine.keys.Contains(name);

        public static bool GetKeyDown(string name) => GetKey(name) && !Engine.lastKeys.Contains(name);

        public static bool GetKeyUp(string name) => !GetKey(name) && Engine.lastKeys.Contains(name);
    }

    public static class Application
    {
        /// <summary>
        /// In this stub, Quit only raises a flag that the host checks; Unity's player closes the
        /// application.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class AudioSource : Behaviour
    {
        // the stand-in's speaker
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
    }

    public class Rigidbody : Component
    {
        private float? ground;

        public Vector3 velocity { get; set; }

        internal void Step()
        {
            // This stub takes the body's first height as its floor and ignores colliders. Unity's
            // physics resolves contacts against colliders.
            ground ??= transform.position.y;
            velocity += new Vector3(0, -9.81f * Time.deltaTime, 0);
            Vector3 p = transform.position + velocity * Time.deltaTime;
            if (p.y <= ground)
            {
                p.y = ground.Value;
                velocity = new Vector3(velocity.x, 0, velocity.z);
            }
            transform.position = p;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Image : Behaviour
    {
        public Color32 color { get; set; }
        public Sprite sprite { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; }
    }
}
