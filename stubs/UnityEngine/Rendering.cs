// Stand-in for the Unity engine's rendering pieces that the scripts touch: textures, renderers
// (their sorting order) and particle systems. Nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
    }
}
