// Stand-in for UnityEngine.Renderer / MeshRenderer: the material is kept on the component; nothing is drawn.
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public partial class MeshRenderer : Renderer { }
}
