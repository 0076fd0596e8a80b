// Stands in for the Unity engine: cameras, renderers, lights, particles, sound and physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        /// <summary>
        /// The stub treats every camera as orthographic, looking along +z, and ignores its
        /// rotation; Unity's conversion follows the camera's projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3(Screen.width / 2f + d.x / UnitsPerPixel, Screen.height / 2f + d.y / UnitsPerPixel, d.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
    }

    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        List<float> emitted = new List<float>();
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 5f;
        public bool enableEmission { get; set; } = true;
        public bool isPlaying { get; private set; }
        /// <summary>Particles emitted that have not yet outlived startLifetime.</summary>
        public int particleCount => emitted.Count(t => Time.time - t < startLifetime);

        public void Emit(int count)
        {
            for (var i = 0; i < count; i++) emitted.Add(Time.time);
        }
        public void Clear() => emitted.Clear();
        /// <summary>
        /// Play only sets the flag and emits nothing, while a playing Unity ParticleSystem emits
        /// particles over time.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        /// <summary>Pushes the body away from the centre (lowered by upwardsModifier), falling off to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Impulse)
        {
            // The mode argument is ignored and there is no mass, so the impulse goes straight into
            // velocity, unlike Unity, which divides an impulse by mass.
            var centre = explosionPosition - Vector3.up * upwardsModifier;
            var away = transform.position - centre;
            var falloff = Mathf.Clamp01(1f - Vector3.Distance(transform.position, explosionPosition) / explosionRadius);
            var impulse = away.normalized * (explosionForce * falloff);
            velocity += impulse;
        }
    }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        internal bool Hit(Ray ray, float maxDistance)
        {
            var half = transform.localScale / 2f;
            var mid = transform.position;
            float near = 0f, far = maxDistance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { mid.x - half.x, mid.y - half.y, mid.z - half.z }, hi = { mid.x + half.x, mid.y + half.y, mid.z + half.z };
            for (var i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far;
        }
    }

    public class BoxCollider2D : Component
    {
        public Vector2 offset { get; set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders() =>
            World.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>());

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            // Only BoxColliders are tested, each as an axis-aligned box sized by its object's
            // localScale, unlike Unity, which tests every collider with its own size and rotation.
            foreach (var box in Colliders().OfType<BoxCollider>())
                if (box.Hit(ray, maxDistance)) hits.Add(new RaycastHit { collider = box });
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }
}
