// Stand-in for the Unity engine: input, the camera, 2D point picking, layers and the value types.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return PlayerLoop.mousePosition; }
        }

        /// <summary>True during the frame of a click, for the left button (0).</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && PlayerLoop.mouseDown;
        }
    }

    /// <summary>One screen point is one world unit.</summary>
    public sealed class Camera : Component
    {
        public static Camera main
        {
            get
            {
                // Takes the first camera under any active object, with no check of the MainCamera
                // tag that Unity requires.
                return PlayerLoop.objects.Where(o => o.activeInHierarchy)
                    .Select(o => o.GetComponentInChildren<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public sealed class SpriteRenderer : Component
    {
        public int sortingOrder { get; set; }
    }

    /// <summary>A box of the given size centred on its object's position.</summary>
    public sealed class BoxCollider2D : Component
    {
        public Vector2 size { get; set; }
    }

    public struct RaycastHit2D
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// With a zero direction: every active object in the mask's layers whose collider holds the
        /// point, in the order the objects were made.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // Direction and distance are ignored, so only colliders holding the origin are hit,
            // unlike Unity, which casts along the direction.
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (GameObject go in PlayerLoop.objects)
            {
                BoxCollider2D box = go.components.OfType<BoxCollider2D>().FirstOrDefault();
                Vector3 at = go.transform.position;
                if (box != null && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0
                    && Math.Abs(origin.x - at.x) <= box.size.x / 2 && Math.Abs(origin.y - at.y) <= box.size.y / 2)
                    hits.Add(new RaycastHit2D { transform = go.transform });
            }
            return hits.ToArray();
        }
    }

    public struct LayerMask
    {
        /// <summary>Layer names come from the project's ProjectSettings/TagManager.asset.</summary>
        public static int GetMask(params string[] layerNames)
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
            List<string> layers = lines.SkipWhile(l => l.Trim() != "layers:").Skip(1)
                .TakeWhile(l => l.TrimStart().StartsWith("-")).Select(l => l.Trim().TrimStart('-').Trim()).ToList();
            return layerNames.Select(n => layers.IndexOf(n)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | (1 << i));
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            // Seeds System.Random, so a seed gives other numbers than the same seed in Unity.
            generator = new System.Random(seed);
        }

        /// <summary>From min to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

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

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Component
    {
        public string text { get; set; }
    }
}
