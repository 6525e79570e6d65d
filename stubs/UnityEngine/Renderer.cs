// Stand-in for the Unity engine: Renderer and its kinds (nothing is drawn; values are kept).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material materialValue;
        [NonSerialized] bool ownMaterial;

        // The renderer's own material, made on first use (a clone gets its own copy).
        public Material material
        {
            get
            {
                if (!ownMaterial) materialValue = materialValue == null ? new Material() : new Material(materialValue) { name = materialValue.name + " (Instance)" };
                ownMaterial = true;
                return materialValue;
            }
            set
            {
                materialValue = value;
                ownMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth;
        public float endWidth;
        public float time;
    }
}
