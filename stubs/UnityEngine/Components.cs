// Stand-in for the Unity engine's built-in components: bodies that move by their velocity and slow
// to rest (no physics solver, no collision detection), colliders, renderers with per-object
// materials, audio sources that print what they play, and a camera with one fixed top-down
// projection. Not the engine: nothing is rendered or heard.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class Rigidbody : Component
    {
        /// <summary>Plain drag per second, and the speed below which a body stops.</summary>
        const float Drag = 1.5f, RestSpeed = 0.05f;

        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        bool kinematic;

        /// <summary>A body that turns kinematic stops.</summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set { kinematic = value; if (value) velocity = Vector3.zero; }
        }

        /// <summary>
        /// useGravity and constraints are never read here, so bodies ignore gravity and frozen
        /// axes, unlike Unity, where they pull or lock the body.
        /// </summary>
        internal void Step(float dt)
        {
            if (kinematic || velocity == Vector3.zero) return;
            transform.position = transform.position + velocity * dt;
            velocity = velocity * Math.Max(0, 1 - Drag * dt);
            if (velocity.magnitude < RestSpeed) velocity = Vector3.zero;
        }

        public override string Describe() { return "velocity " + velocity + (kinematic ? " kinematic" : ""); }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class Collider2D : Behaviour { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector2 textureCoord;
    }

    public struct LayerMask
    {
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(Material source) { name = source.name; color = source.color; }
        public Material(string name, Color color) { this.name = name; this.color = color; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial) sharedMaterial = new Material(sharedMaterial);
                ownMaterial = true;
                return sharedMaterial;
            }
        }

        internal override void Cloned() { ownMaterial = false; }

        public override string Describe() { return "colour " + sharedMaterial.color; }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public override string Describe() { return "colour " + color; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>
        /// playOnAwake and loop are never read in this stub, so nothing plays by itself or repeats,
        /// unlike Unity.
        /// </summary>
        public bool playOnAwake, loop;
        public float volume = 1;

        public void Play() { Debug.Write(string.Format("play {0} volume {1:0.##}", clip == null ? "nothing" : clip.name, volume)); }
    }

    public class Camera : Behaviour
    {
        /// <summary>The fixed projection: pixels per world unit, world origin at the screen's centre.</summary>
        internal const float PixelsPerUnit = 50;

        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                // The Camera component's enabled flag is not checked, so a disabled camera can be
                // returned; Unity's main gives the first enabled camera tagged MainCamera.
                GameObject go = SceneManagement.SceneManager.Objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// The camera's transform, rect and orthographicSize are ignored here, unlike Unity: world
        /// (1, 0, 2) maps to (690, 500, 0), and z carries the world height, not the distance from
        /// the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) { return Project(p); }

        internal static Vector3 Project(Vector3 p)
        {
            return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit, Screen.height / 2f + p.z * PixelsPerUnit, p.y);
        }

        internal static Vector3 Unproject(Vector2 s)
        {
            return new Vector3((s.x - Screen.width / 2f) / PixelsPerUnit, 0, (s.y - Screen.height / 2f) / PixelsPerUnit);
        }

        public override string Describe() { return "rect " + rect + " size " + orthographicSize.ToString("0.###") + (enabled ? "" : " disabled"); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public override string Describe() { return "text \"" + text + "\"" + (enabled ? "" : " disabled"); }
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1;

        public override string Describe()
        {
            return "colour " + color + (sprite == null ? "" : " sprite " + sprite.name) + " fill " + fillAmount.ToString("0.###");
        }
    }

    public class Button : Behaviour
    {
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public override string Describe() { return "text \"" + text + "\""; }
    }
}
