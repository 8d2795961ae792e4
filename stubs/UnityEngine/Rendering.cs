// Part of the plain stand-in for the Unity engine (which can't be had here): rendering, cameras,
// lights, particles and animation. Nothing is drawn: these objects keep the values set on them and
// do nothing else, except Camera's projection between world and screen, which the HUD reads, and
// the particles an emitter emits, which live out their energy.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material materialValue;

        public bool enabled = true;

        public Material[] sharedMaterials = new Material[0];

        public Material material
        {
            // When no material has been set, this gives a new blank Material that has nothing to
            // do with sharedMaterials, unlike Unity, which gives a copy of the first shared
            // material.
            get
            {
                if (materialValue == null)
                {
                    materialValue = new Material();
                }
                return materialValue;
            }
            set { materialValue = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth;

        public float endWidth;
    }

    public class ParticleRenderer : Renderer
    {
        public float maxParticleSize;

        public ParticleRenderMode particleRenderMode;

        public int uvAnimationXTile;

        public int uvAnimationYTile;
    }

    public enum ParticleRenderMode
    {
        Billboard = 0,
        Stretch = 3,
        SortedBillboard = 2,
        HorizontalBillboard = 4,
        VerticalBillboard = 5
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Color color = Color.white;

        public Texture mainTexture;

        public Shader shader;

        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        /// <summary>
        /// Only color, mainTexture and shader are copied, and not the values stored by SetColor,
        /// SetFloat or SetTexture, unlike Unity's copy, which takes every property.
        /// </summary>
        public Material(Material source)
        {
            color = source.color;
            mainTexture = source.mainTexture;
            shader = source.shader;
        }

        public void SetColor(string propertyName, Color value)
        {
            // The value is only stored under its name, so setting "_Color" leaves the color field
            // as it was, unlike Unity, where color and "_Color" are the same value.
            properties[propertyName] = value;
        }

        public void SetFloat(string propertyName, float value)
        {
            properties[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture texture)
        {
            properties[propertyName] = texture;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            properties[propertyName + "_Offset"] = offset;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // This gives a new Shader for any name, unlike Unity, which gives null when no shader
            // has that name.
            return new Shader {name = name};
        }
    }

    public class Texture : Object
    {
        internal int widthValue;

        internal int heightValue;

        public int anisoLevel;

        public TextureWrapMode wrapMode;

        public virtual int width
        {
            get { return widthValue; }
            set { widthValue = value; }
        }

        public virtual int height
        {
            get { return heightValue; }
            set { heightValue = value; }
        }
    }

    public class Texture2D : Texture
    {
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            widthValue = width;
            heightValue = height;
            pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        public Color GetPixel(int x, int y)
        {
            // Coordinates out of range are always clamped, whatever wrapMode is, unlike Unity,
            // which clamps or repeats as the wrap mode says.
            return pixels.Length == 0 ? Color.clear : pixels[Mathf.Clamp(y, 0, heightValue - 1) * widthValue + Mathf.Clamp(x, 0, widthValue - 1)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < widthValue && y < heightValue)
            {
                pixels[y * widthValue + x] = color;
            }
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            widthValue = width;
            heightValue = height;
        }
    }

    public class Cubemap : Texture
    {
        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            widthValue = size;
            heightValue = size;
        }
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
        {
            GUI.DrawTexture(screenRect, texture);
        }
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags;

        public int cullingMask = -1;

        public float fieldOfView = 60f;

        public float nearClipPlane = 0.3f;

        public float farClipPlane = 1000f;

        public RenderTexture targetTexture;

        public float depth;

        public float far
        {
            get { return farClipPlane; }
            set { farClipPlane = value; }
        }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Object.FindObjectsOfType(typeof (Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
            }
        }

        public static Camera mainCamera
        {
            get { return main; }
        }

        public void Render()
        {
        }

        public bool RenderToCubemap(Cubemap cubemap)
        {
            return true;
        }

        /// <summary>A perspective projection: x and y in screen pixels from the bottom left, z the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = (float) Screen.width / Screen.height;
            float z = local.z == 0 ? 0.0001f : local.z;
            float x = (local.x / (z * halfHeight * aspect) + 1f) / 2f * Screen.width;
            float y = (local.y / (z * halfHeight) + 1f) / 2f * Screen.height;
            return new Vector3(x, y, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float aspect = (float) Screen.width / Screen.height;
            float x = (position.x / Screen.width * 2f - 1f) * position.z * halfHeight * aspect;
            float y = (position.y / Screen.height * 2f - 1f) * position.z * halfHeight;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];

        public Vector3[] normals = new Vector3[0];

        public int[] triangles = new int[0];
    }

    public struct Particle
    {
        public Vector3 position;

        public Vector3 velocity;

        public float size;

        public float rotation;

        public float energy;

        public Color color;
    }

    public class ParticleEmitter : Component
    {
        private Particle[] particlesValue = new Particle[0];

        public bool enabled = true;

        public bool emit = true;

        public float minSize;

        public float maxSize;

        public float minEnergy;

        public float maxEnergy;

        public float minEmission;

        public float maxEmission;

        public float angularVelocity;

        public float rndAngularVelocity;

        public bool rndRotation;

        public int particleCount
        {
            get { return particlesValue.Length; }
        }

        public Particle[] particles
        {
            get { return particlesValue; }
            set { particlesValue = value ?? new Particle[0]; }
        }

        private static readonly List<ParticleEmitter> living = new List<ParticleEmitter>();

        /// <summary>Emits a burst at the emitter: minEmission to maxEmission particles, each living minEnergy to maxEnergy seconds.</summary>
        public void Emit()
        {
            int count = Mathf.RoundToInt(Random.Range(minEmission, maxEmission));
            var burst = new List<Particle>(particlesValue);
            for (int i = 0; i < count; i++)
            {
                // Each particle starts at the emitter with zero velocity and rotation, because
                // angularVelocity, rndAngularVelocity and rndRotation are ignored, which Unity's
                // legacy emitter applies.
                burst.Add(new Particle {position = transform.position, size = Random.Range(minSize, maxSize), energy = Random.Range(minEnergy, maxEnergy), color = Color.white});
            }
            particlesValue = burst.ToArray();
            if (count > 0 && !living.Contains(this))
            {
                living.Add(this);
            }
        }

        /// <summary>Ages the emitted particles by a frame, as the engine does: they move by their velocity and go when their energy runs out.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (var emitter in living.ToArray())
            {
                var alive = new List<Particle>();
                if (emitter != null)
                {
                    foreach (var particle in emitter.particlesValue)
                    {
                        var aged = particle;
                        aged.energy -= deltaTime;
                        aged.position += aged.velocity * deltaTime;
                        if (aged.energy > 0)
                        {
                            alive.Add(aged);
                        }
                    }
                    emitter.particlesValue = alive.ToArray();
                }
                if (alive.Count == 0)
                {
                    living.Remove(emitter);
                }
            }
        }
    }

    public class ParticleAnimator : Component
    {
        public bool doesAnimateColor;

        public float sizeGrow;
    }

    /// <summary>Plays nothing: it keeps the name of the clip asked to play.</summary>
    public class Animation : Behaviour
    {
        public string playing;

        /// <summary>
        /// This always returns true and keeps the name even when no such clip exists, unlike Unity,
        /// which returns false when the clip can't be played.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        public bool Play()
        {
            return true;
        }

        public void CrossFade(string animation)
        {
            playing = animation;
        }

        public void Stop(string name)
        {
            if (playing == name)
            {
                playing = null;
            }
        }

        public void Stop()
        {
            playing = null;
        }

        public void Sample()
        {
        }
    }
}
