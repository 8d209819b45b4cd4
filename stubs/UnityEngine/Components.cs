// Stand-in for the Unity engine (built-in components and assets); the engine itself is not rebuilt: nothing renders or plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public float fieldOfView { get; set; } = 60;
        public float depth { get; set; }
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
        public bool interactable { get; set; } = true;
    }

    public sealed class Light : Behaviour { }

    /// <summary>Keeps the playing state only; a clip that is not looped stops after its length.</summary>
    public sealed class AudioSource : Behaviour
    {
        bool _playing;
        double _start;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying => _playing && clip != null && (loop || EngineHost.s_time - _start < clip.length);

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

        public bool enabled { get; set; } = true;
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
            mainTexture = source.mainTexture;
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get; set; }
        public void SetColor(string name, Color value) => _colors[name] = value;
        public Color GetColor(string name) => _colors.TryGetValue(name, out var c) ? c : Color.white;
        internal override Object CloneAsset() => new Material(this);
    }

    public class Texture : Object
    {
        internal int _width, _height;
        public virtual int width => _width;
        public virtual int height => _height;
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
        public RenderTexture(int width, int height, int depth)
        {
            _width = width;
            _height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, name = texture?.name ?? "" };
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
            bytes = System.Text.Encoding.UTF8.GetBytes(text);
        }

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
