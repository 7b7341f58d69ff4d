// Stand-in for Unity's built-in components: 2D physics (plain integration, no contacts: the host
// reports collisions), renderers, materials, textures, camera, animator, canvas group, particles,
// audio, gradients, IMGUI labels and gizmos. Renderers draw nothing; their values can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float mass = 1;
        Vector2 force;
        public bool isKinematic { get { return bodyType == RigidbodyType2D.Kinematic; } set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; } }
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public float rotation { get { return transform.eulerAngles.z; } set { transform.rotation = Quaternion.Euler(0, 0, value); } }
        public void AddForce(Vector2 f) { force += f; }
        /// <summary>
        /// The point is ignored, so no torque comes from it, unlike Unity, where a force applied
        /// away from the centre of mass also turns the body.
        /// </summary>
        public void AddForceAtPosition(Vector2 f, Vector2 point) { force += f; }

        /// <summary>
        /// Only the velocity and added forces move the body, with no gravity, drag or collisions as
        /// in Unity, and a kinematic body stays where it is, while Unity's kinematic bodies still
        /// move by their velocity.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (bodyType == RigidbodyType2D.Dynamic && gameObject.activeInHierarchy)
            {
                velocity += force * (dt / mass);
                position += velocity * dt;
            }
            force = Vector2.zero;
        }
    }

    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D { }
    public class Joint2D : Behaviour { public Rigidbody2D connectedBody; }
    public class HingeJoint2D : Joint2D { }
    public class SpringJoint2D : Joint2D { }

    public struct ContactPoint2D
    {
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider, Rigidbody2D rigidbody, Vector2 relativeVelocity, ContactPoint2D[] contacts)
        {
            this.collider = collider; this.rigidbody = rigidbody; this.relativeVelocity = relativeVelocity; this.contacts = contacts;
        }
        public Collider2D collider { get; private set; }
        public Rigidbody2D rigidbody { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Vector2 relativeVelocity { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<Tuple<Collider2D, Collider2D>> ignored = new HashSet<Tuple<Collider2D, Collider2D>>();
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) { ignored.Add(Tuple.Create(a, b)); ignored.Add(Tuple.Create(b, a)); }
            else { ignored.Remove(Tuple.Create(a, b)); ignored.Remove(Tuple.Create(b, a)); }
        }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return ignored.Contains(Tuple.Create(a, b)); }
        internal static void Simulate(float dt)
        {
            foreach (var g in Engine.objects.ToList())
                foreach (var rb in g.components.OfType<Rigidbody2D>()) rb.Integrate(dt);
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player" };
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity's Shader.Find returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader.name; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var f in source.floats) floats[f.Key] = f.Value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
    }

    public class Renderer : Component { public Material material = new Material(Shader.Find("Sprites/Default")); }
    public class SpriteRenderer : Renderer { public Color color = Color.white; }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Texture2D : Texture
    {
        readonly byte[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height;
            pixels = new byte[width * height * 3];
        }
        /// <summary>Nothing is rendered, so the pixels read stay blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>A real PNG (8-bit RGB) of the texture's pixels.</summary>
        public byte[] EncodeToPNG()
        {
            // The PNG is always 8-bit RGB with no alpha channel, even for an RGBA32 texture, which
            // Unity encodes with its alpha.
            var raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                raw.Write(pixels, y * width * 3, width * 3);
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            BigEndian(ihdr, 0, width); BigEndian(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int i, int v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xffffffff;
            foreach (var b in head.Skip(4).Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            var tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        /// <summary>
        /// This draws nothing, while in Unity Render draws the camera's view into targetTexture or
        /// onto the screen.
        /// </summary>
        public void Render() { }
    }

    public class Animator : Behaviour
    {
        public string state = "";
        public void Play(string stateName) { state = stateName; }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object { }

    /// <summary>The audio device is a plain stand-in: it logs the clip it plays.</summary>
    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("[audio] " + clip.name); }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public class Gradient
    {
        GradientColorKey[] keys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientColorKey[] colorKeys { get { return keys; } set { keys = value.OrderBy(k => k.time).ToArray(); } }
        public Color Evaluate(float time)
        {
            if (time <= keys[0].time) return keys[0].color;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Color.Lerp(keys[i - 1].color, keys[i].color, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].color;
        }
    }

    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();
        public static IEnumerable<string> Labels { get { return labels; } }
        /// <summary>
        /// The text is only recorded for reading through Labels, while Unity draws the label.
        /// </summary>
        public static void Label(Rect position, string text) { labels.Add(text); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
