// Stand-in for the Unity engine (a whole engine is not rebuilt): cameras, colliders, rigidbodies, renderers, GUI elements,
// lights, sound and textures. No pixel is drawn and no sound plays; what the scripts read back is computed from the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal interface ITinted
    {
        Color color { get; set; }
    }

    public class Camera : Behaviour
    {
        private const float TanHalfView = 0.57735f; // 60 degrees vertical field of view
        public RenderTexture targetTexture;

        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.name == "Main Camera");

        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * View(p, 1f));
        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + transform.rotation * View(p, p.z);

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3((v.x / (v.z * TanHalfView * Aspect) + 1f) * Screen.width / 2f, (v.y / (v.z * TanHalfView) + 1f) * Screen.height / 2f, v.z);
        }

        /// <summary>Records in the target texture the names of the objects whose renderers this camera sees.</summary>
        public void Render()
        {
            if (targetTexture is not null)
                targetTexture.seen = Seen();
        }

        internal string[] Seen() => Engine.Active<Renderer>()
            .Select(r => (r.name, at: WorldToScreenPoint(r.bounds.middle)))
            .Where(s => s.at.z > 0.3f && s.at.z < 1000f && s.at.x >= 0f && s.at.x <= Screen.width && s.at.y >= 0f && s.at.y <= Screen.height)
            .OrderBy(s => s.at.z).Select(s => s.name).ToArray();

        private static float Aspect => (float)Screen.width / Screen.height;

        private static Vector3 View(Vector3 p, float depth) => new Vector3(
            (p.x / Screen.width * 2f - 1f) * TanHalfView * Aspect * depth, (p.y / Screen.height * 2f - 1f) * TanHalfView * depth, depth);
    }

    /// <summary>Colliders are axis-aligned boxes.</summary>
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public Vector3 center;

        public override Bounds bounds => new Bounds(transform.position + Vector3.Scale(transform.lossyScale, center), Vector3.Scale(transform.lossyScale, size));
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        internal Vector3 velocity, spin;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * (1f / mass);
        public void AddTorque(Vector3 torque, ForceMode mode) => spin += torque * (1f / mass);
    }

    public class Material : Object, ITinted
    {
        public Color color { get; set; } = Color.white;
    }

    public class Font : Object
    {
        public Material material;
    }

    /// <summary>Its bounds are the unit box, scaled with its object.</summary>
    public class Renderer : Component
    {
        public Material material;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class GUITexture : Behaviour, ITinted
    {
        public Rect pixelInset;
        public Texture texture;
        public Color color { get; set; } = Color.white;

        /// <summary>The transform's x and y as fractions of the screen, plus the inset.</summary>
        internal Rect screenRect => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y,
            pixelInset.width, pixelInset.height);

        public bool HitTest(Vector3 screenPosition) => screenRect.Contains(screenPosition);
    }

    public class GUIText : Behaviour, ITinted
    {
        public string text = "";
        public int fontSize;
        public Vector2 pixelOffset;
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component, ITinted
    {
        public string text = "";
        public Font font;
        public Color color { get; set; } = Color.white;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1f;

        public void PlayOneShot(AudioClip clip)
        {
        }

        public void Play()
        {
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    /// <summary>In place of pixels, a picture holds the names of what its camera saw.</summary>
    public class Texture : Object
    {
        internal string[] seen = Array.Empty<string>();
        internal int width, height;
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>As in the engine, a rect past the active render texture or past this texture reads nothing and logs an error.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            if (from is not null && (source.x + source.width > from.width || source.y + source.height > from.height
                || destX + source.width > width || destY + source.height > height))
                Engine.log("Trying to read pixel out of bounds");
            else
                seen = from?.seen ?? Array.Empty<string>();
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }
}
