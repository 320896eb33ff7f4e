// Stand-in of the engine's cameras, materials and GUI: it draws no pixels. Textures and shaders are
// blank placeholders; a plain replacement written from the scripts' calls, not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float aspect = 800f / 600;
        public float fieldOfView = 60;

        /// <summary>
        /// The first camera on an object tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Object.FindSceneObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        /// <summary>
        /// The camera that is rendering, else null.
        /// </summary>
        public static Camera current { get; internal set; }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(
                (local.x / (local.z * tan * aspect) + 1) * Screen.width / 2,
                (local.y / (local.z * tan) + 1) * Screen.height / 2,
                local.z);
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material(null);
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color color;
            colors.TryGetValue(propertyName, out color);
            return color;
        }

        public float GetFloat(string propertyName)
        {
            float value;
            floats.TryGetValue(propertyName, out value);
            return value;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
    }

    public static class Graphics
    {
        /// <summary>
        /// Host hook: the materials blitted in this frame's rendering.
        /// </summary>
        public static List<Material> blitted = new List<Material>();

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            blitted.Add(mat);
        }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public static class GUI
    {
        public static Color color = Color.white;

        /// <summary>
        /// Host hook: GUI.color's alpha at this frame's last DrawTexture, 0 when none was drawn.
        /// </summary>
        public static float drawnAlpha;

        public static void DrawTexture(Rect position, Texture image)
        {
            drawnAlpha = color.a;
        }

        public static bool Button(Rect position, Texture image)
        {
            return Input.Clicked(position);
        }

        public static bool Button(Rect position, string text)
        {
            return Input.Clicked(position);
        }

        public static void Box(Rect position, string text)
        {
        }
    }
}
