// Stand-in for the Unity engine's rendering pieces that the scripts touch: textures, renderers
// (their sorting order), particle systems and the colliders that touches land on. Nothing is drawn.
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

    /// <summary>What a touch lands on; a disabled collider lets no touch through.</summary>
    public class BoxCollider : Behaviour
    {
    }
}
