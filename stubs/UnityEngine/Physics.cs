// Stand-in for the Unity engine: an orthographic camera, circle triggers, layers and point raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5, aspect = 16f / 9, nearClipPlane = 0.3f;
        public int pixelWidth = 1920, pixelHeight = 1080;

        public static Camera main => Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            var eye = transform.position;
            return new Vector3(eye.x + (point.x - 0.5f) * 2 * orthographicSize * aspect, eye.y + (point.y - 0.5f) * 2 * orthographicSize, eye.z + point.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 point) => ViewportToWorldPoint(new Vector3(point.x / pixelWidth, point.y / pixelHeight, point.z));

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var eye = transform.position;
            return new Vector3(((point.x - eye.x) / (2 * orthographicSize * aspect) + 0.5f) * pixelWidth, ((point.y - eye.y) / (2 * orthographicSize) + 0.5f) * pixelHeight, point.z - eye.z);
        }
    }

    public class Collider2D : Component { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        // A layer is named on first use, as in the project's layer settings.
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a layer name that is not defined, rather than adding it.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        static bool Overlap(CircleCollider2D a, CircleCollider2D b) => ((Vector2)a.transform.position - b.transform.position).sqrMagnitude < (a.radius + b.radius) * (a.radius + b.radius);

        // Sends OnTriggerEnter2D to pairs that begin to overlap and OnTriggerExit2D to pairs that stop,
        // or whose collider is gone.
        internal static void Step()
        {
            // Every pair of active circles counts here, whatever their layers. Unity reports
            // trigger contacts only where one collider is a trigger and a Rigidbody2D is involved.
            var live = Host.Active<CircleCollider2D>();
            var alive = live.ToHashSet();
            foreach (var (a, b) in touching.ToList())
                if (!alive.Contains(a) || !alive.Contains(b) || !Overlap(a, b))
                {
                    touching.Remove((a, b));
                    Tell(a, "OnTriggerExit2D", b);
                    Tell(b, "OnTriggerExit2D", a);
                }
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (Overlap(live[i], live[j]) && touching.Add((live[i], live[j])))
                    {
                        Tell(live[i], "OnTriggerEnter2D", live[j]);
                        Tell(live[j], "OnTriggerEnter2D", live[i]);
                    }
        }

        static void Tell(CircleCollider2D collider, string message, CircleCollider2D other)
        {
            if (!collider.destroyed)
                foreach (var b in collider.gameObject.GetComponents<MonoBehaviour>()) Host.Send(b, message, other);
        }

        // Only the zero direction the game casts: the collider under the point, on the mask's layers.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            // Direction and distance are ignored, and the hit holds only its collider; Unity casts
            // along the ray and also fills point, normal and distance.
            foreach (var c in Host.Active<CircleCollider2D>())
                if ((layerMask & 1 << c.gameObject.layer) != 0 && (origin - c.transform.position).sqrMagnitude <= c.radius * c.radius)
                    return new RaycastHit2D { collider = c };
            return default;
        }
    }
}
