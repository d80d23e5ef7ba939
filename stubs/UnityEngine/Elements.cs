// Stand-in for the Unity engine: camera, GUI elements, materials, renderers, audio, animation and particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Scene.objects)
                {
                    if (!o.activeInHierarchy || o.tag != "MainCamera") continue;
                    Camera camera = o.GetComponent<Camera>();
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }

        /// <summary>Perspective with a 60 degree field of view: pixels in x and y, distance ahead in z.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.rotation.Inverse * (position - transform.position);
            float focal = Screen.height / 2f / (float)Math.Tan(Math.PI / 6);
            // This stub always assumes a 60-degree vertical view; Unity's WorldToScreenPoint uses
            // the camera's own field of view.
            return new Vector3(Screen.width / 2f + local.x / local.z * focal, Screen.height / 2f + local.y / local.z * focal, local.z);
        }
    }

    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPoint)
        {
            Rect inset = this is GUITexture texture ? texture.pixelInset : new Rect();
            Vector3 p = transform.position, s = transform.localScale;
            float x = p.x * Screen.width - s.x * Screen.width / 2 + inset.x;
            float y = p.y * Screen.height - s.y * Screen.height / 2 + inset.y;
            float width = s.x * Screen.width + inset.width, height = s.y * Screen.height + inset.height;
            return screenPoint.x >= x && screenPoint.x <= x + width && screenPoint.y >= y && screenPoint.y <= y + height;
        }
    }

    public class GUITexture : GUIElement
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;
        public Rect pixelInset;
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Material material = new Material();
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;
        public int renderQueue = 2000;

        internal Material() { }

        internal Material(Material source)
        {
            foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out Color value) ? value : new Color(1, 1, 1, 1);
        }
    }

    public class Renderer : Component
    {
        bool isEnabled = true;
        public Material sharedMaterial = new Material();
        [NonSerialized] Material instance;

        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

        /// <summary>The renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instance == null || !ReferenceEquals(instance, sharedMaterial))
                {
                    instance = new Material(sharedMaterial);
                    sharedMaterial = instance;
                }
                return instance;
            }
            set { instance = value; sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public bool isPlaying;

        public float volume { get { return level; } set { level = Mathf.Clamp(value, 0, 1); } }

        /// <summary>
        /// Play only sets a flag and nothing here clears it, so isPlaying stays true. Unity plays
        /// sound and clears isPlaying when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AnimationState
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        internal List<string> order = new List<string>();
        internal Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        [NonSerialized] string playing;

        public AnimationState this[string name] { get { return clips.TryGetValue(name, out AnimationState state) ? state : null; } }

        /// <summary>
        /// Plays the first clip added, whereas Unity's no-argument Play plays the component's
        /// default clip.
        /// </summary>
        public bool Play() { return order.Count > 0 && Play(order[0]); }

        public bool Play(string name)
        {
            if (!clips.ContainsKey(name)) return false;
            playing = name;
            return true;
        }

        public void Stop() { playing = null; }

        /// <summary>
        /// A clip counts as playing until Stop or another Play, whatever its length. In Unity, a
        /// clip that does not loop stops at its end.
        /// </summary>
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }
}
