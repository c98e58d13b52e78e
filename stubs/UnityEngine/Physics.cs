// Stand-in for Unity's 2D physics and the components scripts read and set (not the engine): plain, no solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A body that the engine moves by its velocity each frame; no gravity, no contacts.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float rotation;

        /// <summary>A continuous force on a unit mass over this frame.</summary>
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;
        public void MoveRotation(float angle) => rotation = angle;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    /// <summary>What the host reports with OnCollisionEnter2D: the other collider.</summary>
    public class Collision2D
    {
        public Collider2D collider { get; }
        public Collision2D(Collider2D collider) => this.collider = collider;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>An active, enabled collider on a layer in the mask whose box meets the circle, else null.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Engine.SceneObjects()
                .Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<Collider2D>())
                .FirstOrDefault(c => c.enabled && Meets(c, point, radius));

        static bool Meets(Collider2D collider, Vector2 point, float radius)
        {
            Vector2 centre = collider.transform.position, half = ((collider as BoxCollider2D)?.size ?? Vector2.zero) / 2;
            var nearest = new Vector2(Math.Clamp(point.x, centre.x - half.x, centre.x + half.x), Math.Clamp(point.y, centre.y - half.y, centre.y + half.y));
            return Vector2.Distance(point, nearest) <= radius;
        }

        public static void IgnoreLayerCollision(int layer1, int layer2) => ignored.Add(Pair(layer1, layer2));

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains(Pair(layer1, layer2));

        /// <summary>A layer pair in either order.</summary>
        static (int, int) Pair(int layer1, int layer2) => (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
    }

    /// <summary>Keeps the state last played and the bools set, for reading.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools;
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class SpriteRenderer : Behaviour { }

    public class TextMesh : Component
    {
        public string text;
    }
}
