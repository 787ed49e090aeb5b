// Stand-in for the game engine's built-in components and assets. They hold the state that the
// scripts set and read; nothing is rendered or played, and there is no physics engine: a Rigidbody
// only moves by its velocity, and rays are cast against enabled box colliders as axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float drag { get; set; }
        public float mass { get; set; } = 1;
        public bool freezeRotation { get; set; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; private set; }
    }

    public struct RaycastHit
    {
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            var hits = Cast(origin, direction, float.PositiveInfinity, -1);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, maxDistance, layerMask).Length > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction)
        {
            return Cast(origin, direction, float.PositiveInfinity, -1);
        }

        // Slab test against each enabled box; a ray that starts inside a box does not hit it.
        static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (var go in GameObject.AllActive())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (var box in go.components.OfType<BoxCollider>().Where(b => b.enabled))
                {
                    var min = go.transform.position + box.center - box.size / 2;
                    var max = go.transform.position + box.center + box.size / 2;
                    float near = 0, far = float.PositiveInfinity;
                    bool inside = true, miss = false;
                    float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                    float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                    for (int i = 0; i < 3 && !miss; i++)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) inside = false;
                        if (Math.Abs(dir[i]) < 1e-8f) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
                        float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                        miss = near > far;
                    }
                    if (!miss && !inside && near <= maxDistance)
                        hits.Add(new RaycastHit { distance = near, collider = box });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public float[] layerCullDistances { get; set; } = new float[32];
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>())
                    .FirstOrDefault(c => c != null && c.enabled);
            }
        }
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;
        public Bounds bounds { get; set; }
        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out var c) ? c : Color.white;
        }
    }

    public class Light : Behaviour { }
    public class Projector : Behaviour { }
    public class Canvas : Behaviour { }
    public class GUIElement : Behaviour { }
    public class GUITexture : GUIElement { }
    public class GUIText : GUIElement { }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        string playing;
        public void CrossFade(string animation) { playing = animation; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Font : Object { }
}
