// Stand-in of the Unity engine: 2D colliders, raycasts and trigger messages, and the renderer, sound
// and UI components. Nothing is drawn and no sound is played: these only keep their state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    /// <summary>An axis-aligned box around the object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public struct RaycastHit2D
    {
        public float distance;
        public Vector2 normal;
        public Collider2D collider;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => !(hit.collider is null);
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<BoxCollider2D> Colliders() => Engine.Active().SelectMany(go => go.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();

        /// <summary>
        /// The nearest hit on an enabled box of an active object whose layer is in the mask. A ray
        /// that starts inside a box hits it at distance 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -5)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = new RaycastHit2D { distance = Mathf.Infinity };
            foreach (BoxCollider2D box in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Bounds b = box.bounds;
                float enter = 0, exit = distance;
                Vector2 normal = -d;
                bool miss = false;
                for (int axis = 0; axis < 2 && !miss; axis++)
                {
                    float o = axis == 0 ? origin.x : origin.y, v = axis == 0 ? d.x : d.y;
                    float min = axis == 0 ? b.min.x : b.min.y, max = axis == 0 ? b.max.x : b.max.y;
                    if (Mathf.Abs(v) < 1e-7f)
                    {
                        miss = o < min || o > max;
                        continue;
                    }
                    float t1 = (min - o) / v, t2 = (max - o) / v;
                    if (System.Math.Min(t1, t2) > enter)
                    {
                        enter = System.Math.Min(t1, t2);
                        normal = axis == 0 ? new Vector2(-Mathf.Sign(v), 0) : new Vector2(0, -Mathf.Sign(v));
                    }
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                    miss = enter > exit;
                }
                if (!miss && enter < best.distance)
                    best = new RaycastHit2D { distance = enter, normal = normal, collider = box };
            }
            return best.collider is null ? default : best;
        }

        /// <summary>
        /// Sends OnTriggerEnter2D to the scripts of both objects when two colliders start to overlap
        /// and at least one is a trigger. A collider enabled or shown while it overlaps counts as starting.
        /// </summary>
        internal static void Triggers()
        {
            List<BoxCollider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (BoxCollider2D a in all)
                foreach (BoxCollider2D b in all.Where(b => a.id < b.id && (a.isTrigger || b.isTrigger) && Overlap(a.bounds, b.bounds)))
                    now.Add((a, b));
            List<(Collider2D, Collider2D)> entered = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Tell(a, b);
                Tell(b, a);
            }
        }

        static void Tell(Collider2D self, Collider2D other)
        {
            if (!self.Gone && self.enabled && self.gameObject.activeInHierarchy && !other.Gone && other.enabled && other.gameObject.activeInHierarchy)
                foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(script, "OnTriggerEnter2D", other);
        }

        static bool Overlap(Bounds a, Bounds b) => a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer { }

    /// <summary>A named placeholder: there is no sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>There is no sound device: it only keeps whether it plays.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}
