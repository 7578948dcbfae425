// Stand-in for the Unity engine, not the engine: input as the host sets it, the camera that maps
// screen pixels to world units, and 2D physics with circle colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Stationary
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets the fields; mouseDown stands for the frame of a press.</summary>
    public static class Input
    {
        public static bool touchSupported;
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool mouseDown;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static float GetAxisRaw(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButton(string buttonName)
        {
            return buttons.Contains(buttonName);
        }
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    /// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
    public sealed class Camera : Component
    {
        public float orthographicSize = 1.2f;

        /// <summary>The live camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unit, transform.position.y + (position.y - Screen.height / 2f) * unit, 0);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / Screen.height;
            return new Vector3((position.x - transform.position.x) / unit + Screen.width / 2f, (position.y - transform.position.y) / unit + Screen.height / 2f, 0);
        }
    }

    public class Collider2D : Component
    {
    }

    /// <summary>A circle of radius times localScale.x around the world position.</summary>
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        private float WorldRadius => radius * transform.localScale.x;

        internal bool Overlaps(CircleCollider2D other)
        {
            return Distance(other.transform.position) < WorldRadius + other.WorldRadius;
        }

        internal bool Contains(Vector2 point)
        {
            return Distance(new Vector3(point.x, point.y, 0)) <= WorldRadius;
        }

        private float Distance(Vector3 point)
        {
            Vector3 d = point - transform.position;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y);
        }
    }

    public static class Physics2D
    {
        /// <summary>The first collider under the point whose layer is in the mask.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1)
        {
            return GameObject.FindObjectsOfType<CircleCollider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Contains(point));
        }
    }
}
