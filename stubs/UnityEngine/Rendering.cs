// Stand-in for the Unity engine: Renderer, Material, Shader, Texture, Sprite, RenderSettings, Camera
// and audio. They keep the values the scripts set; nothing is drawn and no sound plays.
// A plain replacement so the game's scripts run without Unity; not Unity's code.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : "Material"; }
        public Material(Material source)
        {
            name = source.name; color = source.color; shader = source.shader;
            mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset;
        }
        public override string ToString() { return name + " " + color + (mainTexture ? " " + mainTexture.name : ""); }
    }

    public class Renderer : Component
    {
        Material own;
        public Material[] sharedMaterials = { new Material(Shader.Find("Standard")) };

        public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; own = null; } }

        /// <summary>The renderer's own copy of its shared material, made at first use.</summary>
        public Material material
        {
            get { if (own == null) { own = new Material(sharedMaterials[0]); sharedMaterials[0] = own; } return own; }
            set { own = value; sharedMaterials[0] = value; }
        }

        internal override Component Clone()
        {
            var r = (Renderer)base.Clone();
            r.own = null;
            r.sharedMaterials = (Material[])sharedMaterials.Clone();
            return r;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The enabled Camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                    if (go.tag == "MainCamera" && !go.destroyed && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c && c.enabled) return c;
                    }
                return null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
