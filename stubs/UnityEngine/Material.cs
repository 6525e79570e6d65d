// Stand-in for the Unity engine: Material, a shader with colour, float and texture-offset properties kept by name.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps colour, float and texture-offset properties in per-name dictionaries with no shader
    /// behind them; the getters fall back to white, 0 or a zero offset for unset names.
    /// </summary>
    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;

        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        // A copy (as Renderer.material makes): same shader and property values.
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

        public float GetFloat(string propertyName)
        {
            float f;
            return floats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }

        // The standard "_Color" and "_MainTex" always exist; others once they have been set.
        public bool HasProperty(string propertyName)
        {
            // Unity answers this from the shader's declared properties instead.
            return propertyName == "_Color" || propertyName == "_MainTex" || colors.ContainsKey(propertyName)
                || floats.ContainsKey(propertyName) || offsets.ContainsKey(propertyName);
        }
    }
}
