/*
 * Describes a node in a tree of visual item parts. Each node has an attachable mesh, a texture
 * element and a settable Parent, and it enumerates its children and can be disposed. It declares
 * steps for preparing meshes, combining textures, attaching meshes, building and collecting atlas
 * elements, and applying textures. Each step takes the loader, combiner or setter it works with,
 * and Traverse visits nodes with an action.
 */
using System;
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data
{
    public interface IVisualItemCombinationElement : IEnumerable<IVisualItemCombinationElement>, IDisposable
    {
        IAttachable Mesh { get; }

        TextureCombinationElement Texture { get; }

        IVisualItemCombinationElement Parent { get; set; }

        void AddChild(IVisualItemCombinationElement child);
        void RemoveChild(IVisualItemCombinationElement child);

        void PrepareMeshes(IMeshLoader loader);

        IEnumerable<TextureCombinationElement> CombineTextures(
            TextureCombiningSpecification target,
            ITextureItemLoader loader,
            ITextureCombiner combiner);

        void AttachMeshes();

        void BuildAtlas(IAtlasCombiner combiner, TextureCombiningSpecification specification);

        /// <summary>
        /// Adds into a list the caller owns instead of returning a new one.
        /// </summary>
        void CollectAtlasElements(List<AtlasElement> elements);

        void ApplyTextures(IMaterialSetter setter, TextureCombiningSpecification specification);

        void Traverse(Action<IVisualItemCombinationElement> action);
    }
}
