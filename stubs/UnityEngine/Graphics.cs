// Stand-in for Unity's rendering and audio (UnityEngine): cameras that map screen pixels to rays and
// world points to the viewport, and plain data holders for renderers, materials, textures, lightmaps,
// light probes and audio. Nothing is drawn; a sound that starts is handed to Host.SoundStarted.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        /// <summary>
        /// This stub takes the aspect once from the screen size when the camera is made. Unity's
        /// aspect follows the screen until a script sets it.
        /// </summary>
        public float aspect = (float)Screen.width / Screen.height;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float HalfHeight => orthographic ? orthographicSize : MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            float nx = pixel.x / Screen.width * 2 - 1, ny = pixel.y / Screen.height * 2 - 1;
            var offset = transform.right * (nx * HalfHeight * aspect) + transform.up * (ny * HalfHeight);
            return orthographic
                ? new Ray(transform.position + offset, transform.forward)
                : new Ray(transform.position, transform.forward + offset);
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float scale = orthographic ? 1 : p.z;
            return new Vector3(p.x / (scale * HalfHeight * aspect) / 2 + 0.5f, p.y / (scale * HalfHeight) / 2 + 0.5f, p.z);
        }

        /// <summary>
        /// This stub draws nothing, but Unity renders the view with the replacement shader.
        /// </summary>
        public void RenderWithShader(Shader shader, string replacementTag) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int lightmapIndex = -1;
        public Transform probeAnchor;
        [SerializeField] Material shared;
        bool instanced;

        public Material sharedMaterial { get => shared; set => shared = value; }
        /// <summary>Copies the shared material on the first read, as Unity does.</summary>
        public Material material
        {
            get
            {
                if (!instanced && shared != null) shared = new Material(shared);
                instanced = true;
                return shared;
            }
            set { shared = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Material(string name) { this.name = name; }
        /// <summary>
        /// This stub copies only the color and main texture, not the SetVector values, but Unity's
        /// copy takes every property.
        /// </summary>
        public Material(Material source) : this(source.name + " (Instance)")
        {
            color = source.color;
            mainTexture = source.mainTexture;
        }
        /// <summary>
        /// This stub gives true for any name, but Unity answers from the shader.
        /// </summary>
        public bool HasProperty(string property) => true;
        public void SetVector(string property, Vector4 value) => vectors[property] = value;
        public Vector4 GetVector(string property) => vectors[property];
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        int Index(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
        public Color GetPixel(int x, int y) => pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color c) => pixels[Index(x, y)] = c;
    }

    public class Shader : Object { }

    public class Projector : Behaviour
    {
        public Material material;
    }

    public class LightmapData
    {
        public Texture2D lightmapFar;
    }

    public class LightProbes : Object
    {
        public SphericalHarmonicsL2[] bakedProbes = new SphericalHarmonicsL2[0];
        public int count => bakedProbes.Length;
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps = new LightmapData[0];
        public static LightProbes lightProbes;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Canvas : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        bool playing;

        /// <summary>
        /// This stub stays true until Stop is called. In Unity it turns false once a clip that does
        /// not loop ends.
        /// </summary>
        public bool isPlaying => playing;
        public void Play()
        {
            playing = true;
            Host.PlaySound(clip);
        }
        public void Stop() => playing = false;
        /// <summary>
        /// This stub ignores volumeScale, but Unity plays the clip at the source volume times
        /// volumeScale.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Host.PlaySound(clip);
    }

    public class AudioLowPassFilter : Behaviour { }
}

namespace UnityEngine.Rendering
{
    /// <summary>A light probe: only the ambient light added to it is kept.</summary>
    public struct SphericalHarmonicsL2
    {
        public Color ambient;
        public void AddAmbientLight(Color color) => ambient += color;
    }
}
