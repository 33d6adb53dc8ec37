// Stand-in for Unity's physics and rendering components (Rigidbody, Collider, SphereCollider, BoxCollider,
// Collision, Renderer, MeshRenderer, MeshFilter, Mesh, Material) and audio (AudioSource, AudioClip, Sprite).
// Physics: velocity moves a body each fixed step; overlapping boxes of enabled colliders raise
// OnTriggerEnter/Exit or OnCollisionEnter once per contact. Nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 half => Vector3.zero;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 half => new Vector3(radius, radius, radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 half => size / 2;
    }

    public class Collision
    {
        public Collider collider;
    }

    static class Physics
    {
        static List<(Collider, Collider)> contacts = new List<(Collider, Collider)>();

        internal static void Step(float dt)
        {
            var live = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            // There is no gravity and no collision response, so bodies pass through each other,
            // unlike a Unity Rigidbody, which falls by default.
            foreach (var rb in live.Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
                rb.position += rb.velocity * dt;
            var colliders = live.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToList();
            var now = new List<(Collider, Collider)>();
            foreach (var a in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
                foreach (var b in colliders)
                    if (a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
            foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                else { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); }
            }
            // OnCollisionExit and the Stay messages are never sent, unlike Unity.
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList())
                if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
            contacts = now;
        }

        static void Tell(Collider c, string message, object other)
        {
            if (!c.destroyed)
                foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, other);
        }

        static bool Overlap(Collider a, Collider b)
        {
            // Every collider is an axis-aligned box, so a sphere counts as its cube and scale and
            // rotation are ignored, unlike Unity.
            Vector3 d = a.transform.position - b.transform.position, s = a.half + b.half;
            return System.Math.Abs(d.x) < s.x && System.Math.Abs(d.y) < s.y && System.Math.Abs(d.z) < s.z;
        }
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class Material : Object
    {
        internal Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool instanced;

        /// <summary>As in Unity, the first read makes this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get { if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); instanced = true; } return sharedMaterial; }
            set { sharedMaterial = value; instanced = false; }
        }

        internal override Component CloneFor(GameObject go)
        {
            var c = (Renderer)base.CloneFor(go);
            c.instanced = false;
            return c;
        }
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true, loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// A clip never finishes, so isPlaying stays true until Pause or Stop, and playOnAwake is
        /// never acted on, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }
}
