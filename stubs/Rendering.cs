// Plain stand-in for the engine's renderers and material property blocks, so that the scripts run here.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<int, Color> colors = new Dictionary<int, Color>();

        public void SetColor(int nameID, Color value) => colors[nameID] = value;

        public Color GetColor(int nameID) => colors.TryGetValue(nameID, out var c) ? c : default;
    }

    public class Renderer : Component
    {
        Dictionary<int, Color> colors = new Dictionary<int, Color>();

        public bool enabled = true;

        /// <summary>
        /// materialIndex is ignored here and the renderer's one set of colours is copied out; in
        /// Unity the index selects the block set for that material.
        /// </summary>
        public void GetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) =>
            properties.colors = new Dictionary<int, Color>(colors);

        public void SetPropertyBlock(MaterialPropertyBlock properties) => colors = new Dictionary<int, Color>(properties.colors);
    }
}
