// Stand-in for the Unity engine (built-in components and assets); the engine itself is not rebuilt: nothing renders or plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public float fieldOfView { get; set; } = 60;
    }

    public sealed class Canvas : Behaviour
    {
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
    }

    public sealed class Light : Behaviour { }

    /// <summary>Keeps the playing state only; a clip stops after its length.</summary>
    public sealed class AudioSource : Behaviour
    {
        bool _playing;
        double _start;

        public AudioClip clip { get; set; }
        /// <summary>
        /// Playback state ends once the host's engine time has run the clip's length past Play;
        /// nothing here loops, pauses or changes pitch, all of which can make a Unity AudioSource
        /// play longer or shorter.
        /// </summary>
        public bool isPlaying => _playing && clip != null && EngineHost.s_time - _start < clip.length;

        public void Play()
        {
            _playing = clip != null;
            _start = EngineHost.s_time;
        }

        public void Stop() => _playing = false;
    }

    public class Renderer : Component
    {
        [System.NonSerialized] bool _ownMaterial;

        public Material sharedMaterial { get; set; }

        /// <summary>The renderer's own copy of the shared material, made on first use (as Unity does).</summary>
        public Material material
        {
            get
            {
                if (!_ownMaterial)
                {
                    sharedMaterial = sharedMaterial ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material { name = "Default-Material" };
                    _ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                _ownMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
        }

        public void SetColor(string name, Color value) => _colors[name] = value;
    }

    public class Texture : Object
    {
        internal int _width, _height;
        public int width => _width;
        public int height => _height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            _width = width;
            _height = height;
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture(int width, int height)
        {
            _width = width;
            _height = height;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; }

        /// <summary>
        /// The rect and pivot arguments are ignored and the sprite takes the texture's name; in
        /// Unity they choose the part of the texture the sprite shows and its pivot point.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, name = texture.name };
    }

    public class TextAsset : Object
    {
        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
            text = System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        }

        public string text { get; }
        public byte[] bytes { get; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }
}
