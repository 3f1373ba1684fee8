// Stand-in for Unity's renderers, materials, shaders, particle systems, cameras and gizmos. Nothing is
// drawn: each keeps the state it is given, and a renderer's bounds come from its transform (and, for a
// trail, from the points it has passed through).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 size => extents * 2f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public bool Intersects(Bounds other) =>
            min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y &&
            min.z <= other.max.z && max.z >= other.min.z;

        /// <summary>The smallest box holding all the points.</summary>
        internal static Bounds Around(IEnumerable<Vector3> points)
        {
            var list = points.ToList();
            var lo = new Vector3(list.Min(p => p.x), list.Min(p => p.y), list.Min(p => p.z));
            var hi = new Vector3(list.Max(p => p.x), list.Max(p => p.y), list.Max(p => p.z));
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

        /// <summary>There are no shader files: every name finds one shader object, made on first use.</summary>
        public static Shader Find(string name)
        {
            if (!byName.TryGetValue(name, out var shader)) byName[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Shader shader { get; set; }

        /// <summary>The main colour starts white, the default of the shaders' _Color.</summary>
        public Material(Shader shader)
        {
            this.shader = shader;
            colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        // A property never set reads as 0 or clear, as Unity answers for a property the shader lacks.
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var v) ? v : Color.clear;
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_SharedMaterial;

        public Material sharedMaterial { get => m_SharedMaterial; set => m_SharedMaterial = value; }

        /// <summary>The world box of a mesh one unit wide around the pivot, as Unity's cube and quad are.</summary>
        public virtual Bounds bounds
        {
            get
            {
                var corners = new List<Vector3>();
                for (int i = 0; i < 8; i++)
                    corners.Add(transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
                return Bounds.Around(corners);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public sealed class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public int positionCount
        {
            get => m_Positions.Length;
            set => Array.Resize(ref m_Positions, Math.Max(value, 0));
        }

        /// <summary>As in Unity, the count does not change: points past it are left out.</summary>
        public void SetPositions(Vector3[] positions) =>
            Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
    }

    /// <summary>
    /// Records where its transform goes, each frame on the player loop: a new point once it has moved
    /// minVertexDistance, and points older than time seconds fall off, as Unity's trail does.
    /// </summary>
    public sealed class TrailRenderer : Renderer
    {
        static readonly List<TrailRenderer> all = new List<TrailRenderer>();

        public float time = 5f;
        public float minVertexDistance = 0.1f;
        readonly List<(Vector3 point, float at)> points = new List<(Vector3, float)>();

        static TrailRenderer() => PlayerLoop.Updating += RecordAll;

        public TrailRenderer() => all.Add(this);

        /// <summary>Around the trail's points and the transform's position; the width is not counted.</summary>
        public override Bounds bounds => Bounds.Around(points.Select(p => p.point).Append(transform.position));

        static void RecordAll()
        {
            all.RemoveAll(t => t.destroyed);
            foreach (var trail in all)
                if (trail.gameObject != null && trail.gameObject.activeInHierarchy) trail.Record();
        }

        void Record()
        {
            points.RemoveAll(p => Time.time - p.at > time);
            var here = transform.position;
            if (points.Count == 0 || Vector3.Distance(points[points.Count - 1].point, here) >= minVertexDistance)
                points.Add((here, Time.time));
        }
    }

    public sealed class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5f;
        [SerializeField] Color m_StartColor = Color.white;
        bool playing;

        /// <summary>Not called by the game: the host reads it.</summary>
        public bool isPlaying => playing;

        public MainModule main => new MainModule(this);

        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Clear() { }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
        }

        /// <summary>Unity's module is a view onto the system: setting a value through a copy sets the system's.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor
            {
                get => new MinMaxGradient(system.m_StartColor);
                set => system.m_StartColor = value.color;
            }

            public float duration
            {
                get => system.m_Duration;
                set
                {
                    if (system.playing) Debug.LogError("Setting the duration while system is still playing is not supported. Please wait until the system has stopped and all particles have expired or call Stop with ParticleSystemStopBehavior.StopEmittingAndClear to stop the system and clear all particles.");
                    else system.m_Duration = value;
                }
            }
        }
    }

    /// <summary>
    /// A simple orthographic mapping: the screen pixel (x, y) at depth z is the camera's local point
    /// (x, y, z), one pixel to one world unit, with the screen's lower-left corner on the camera's axis.
    /// So a camera at the origin with no rotation maps screen points onto the canvases' coordinates
    /// (world coordinates on a canvas are screen pixels).
    /// </summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera", as in Unity.</summary>
        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        [SerializeField] RenderTexture m_TargetTexture;

        public RenderTexture targetTexture { get => m_TargetTexture; set => m_TargetTexture = value; }

        /// <summary>Nothing is drawn.</summary>
        public void Render() { }

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + transform.rotation * position;

        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);

        public Ray ViewportPointToRay(Vector3 position) =>
            ScreenPointToRay(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
    }

    /// <summary>Nothing is drawn.</summary>
    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
