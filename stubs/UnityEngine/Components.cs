// Stand-in for the Unity engine (assembly UnityEngine), not Unity's code: the built-in components,
// assets and attributes that src/ uses, as plain data with the little behaviour its callers read back.
// No renderer, no sound, no real physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The stand-in's screen, in pixels.
        public const float screenWidth = 800, screenHeight = 600;
        public float orthographicSize = 5;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        float UnitsPerPixel => orthographicSize / (screenHeight / 2);

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - screenWidth / 2) * UnitsPerPixel, (p.y - screenHeight / 2) * UnitsPerPixel, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x / UnitsPerPixel + screenWidth / 2, d.y / UnitsPerPixel + screenHeight / 2, d.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour { }

    public enum ForceMode2D { Force, Impulse }

    // Forces change the velocity, and the frame loop moves the object by it; no gravity, no contacts.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime;
    }

    public class Collider : Behaviour { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
    }

    public class Renderer : Behaviour { }
    public class ParticleSystemRenderer : Renderer { }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public void SetPositions(Vector3[] positions) => this.positions = (Vector3[])positions.Clone();

        public int GetPositions(Vector3[] positions)
        {
            int n = Math.Min(positions.Length, this.positions.Length);
            Array.Copy(this.positions, positions, n);
            return n;
        }
    }

    // Emitted particles live startLifetime seconds; nothing is drawn.
    public class ParticleSystem : Component
    {
        public float startLifetime = 5;
        readonly List<float> births = new List<float>();

        public struct Particle { }

        public void Emit(int count) => births.AddRange(Enumerable.Repeat(Time.time, count));

        public int GetParticles(Particle[] particles)
        {
            int n = 0;
            foreach (float birth in births)
                if (Time.time - birth < startLifetime && n < particles.Length)
                    particles[n++] = new Particle();
            return n;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        // Joins the instances' meshes, each moved by its matrix; a null mesh adds nothing.
        public void CombineMeshes(CombineInstance[] combine)
        {
            var v = new List<Vector3>();
            var t = new List<int>();
            foreach (CombineInstance c in combine.Where(c => c.mesh != null))
            {
                t.AddRange(c.mesh.triangles.Select(i => i + v.Count));
                v.AddRange(c.mesh.vertices.Select(p => c.transform.MultiplyPoint3x4(p)));
            }
            vertices = v.ToArray();
            triangles = t.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    // A blank texture.
    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        // The pivot is given relative to the rect and read back in pixels.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class ExecuteInEditMode : Attribute { }
    public class HideInInspector : Attribute { }
}
