// Stand-in for UnityEngine's renderers, materials, sprites, meshes, Camera, Screen, Cursor, Canvas, RectTransform and Gizmos: they keep the values set; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [System.NonSerialized] bool instanced;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public int sortingOrder;
        // Like Unity, the first read makes a copy of the shared material for this renderer alone.
        public Material material
        {
            get { if (!instanced) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); instanced = true; } return sharedMaterial; }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh = new Mesh();
        [System.NonSerialized] bool instanced;
        // Like Unity, the first read makes a copy of the shared mesh for this filter alone.
        public Mesh mesh
        {
            get { if (!instanced) { sharedMesh = new Mesh { name = sharedMesh.name, vertices = sharedMesh.vertices }; instanced = true; } return sharedMesh; }
            set { sharedMesh = value; instanced = true; }
        }
    }

    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        // Copies in and out, as in Unity.
        public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])value.Clone(); }
        public Bounds bounds;
        public void RecalculateBounds()
        {
            bounds = verts.Length > 0 ? new Bounds(verts[0], Vector3.zero) : new Bounds();
            foreach (var v in verts) bounds.Encapsulate(v);
        }
        // No lighting is done here, so there are no normals to work out.
        public void RecalculateNormals() { }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Shader shader;
        // Host read-back: every property set, by name.
        public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name + " (Instance)"; foreach (var p in source.Properties) Properties[p.Key] = p.Value; }
        public void SetFloat(string name, float value) { Properties[name] = value; }
        public float GetFloat(string name) => Properties.TryGetValue(name, out var v) && v is float f ? f : 0f;
    }

    public class Sprite : Object { }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public int cullingMask = -1;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main => Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        // Plain orthographic mapping around the camera's position; rotation and perspective are ignored.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / (2f * orthographicSize * aspect) + 0.5f, d.y / (2f * orthographicSize) + 0.5f, d.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;
        public static float dpi = 96f;
        // The monitor stand-in: a fixed list of common modes.
        public static Resolution[] resolutions => new[] { R(1024, 768), R(1280, 720), R(1366, 768), R(1600, 900), R(1920, 1080) };
        public static Resolution currentResolution = R(1920, 1080);
        static Resolution R(int w, int h) => new Resolution { width = w, height = h, refreshRate = 60 };
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen; currentResolution = R(width, height);
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public class Canvas : Behaviour { }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        // Anchors are taken as centred, so the anchored position is the local position.
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
