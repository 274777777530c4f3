/*
 * Turns a visual item and its nested items into an attachable mesh. It first builds a tree of
 * combination elements mirroring the item tree. The top element then runs, in order, mesh
 * preparation, texture combining, atlas building, texture application and mesh attachment, each
 * with its injected service and the texture specification. CombineMeshes can afterwards merge the
 * result into one mesh, carrying over anchor points and material settings and disposing the
 * source.
 */
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.CharacterCreation
{
    public class VisualItemCombiner : IVisualItemCombiner
    {
        private readonly ITextureCombiner mTextureCombiner;
        private readonly IMeshLoader mMeshLoader;
        private readonly ITextureItemLoader mTextureLoader;
        private readonly IAtlasCombiner mAtlasCombiner;
        private readonly IMaterialSetter mSetter;
        private readonly IMeshCombiner mMeshCombiner;

        public VisualItemCombiner(ITextureCombiner textureCombiner, IMeshLoader meshLoader, ITextureItemLoader textureLoader, IAtlasCombiner atlasCombiner, IMaterialSetter setter, IMeshCombiner meshCombiner)
        {
            mTextureCombiner = textureCombiner;
            mMeshLoader = meshLoader;
            mTextureLoader = textureLoader;
            mAtlasCombiner = atlasCombiner;
            mSetter = setter;
            mMeshCombiner = meshCombiner;
        }

        public IAttachable LoadItem(IVisualItem item, TextureCombiningSpecification spec, IAttachable root = null)
        {
            // With a root, the new item hierarchy hangs under a dynamic element wrapping that
            // root, and that wrapper becomes the representation that is loaded.
            var parent = (IVisualItemCombinationElement) (root != null ? new DynamicCombinationElement(root, null) : null);
            var representation = GenerateCombinationHierarchy(item, parent);

            return LoadItem(representation, spec);
        }

        public IAttachable LoadItem(IVisualItemCombinationElement itemRepresentation, TextureCombiningSpecification spec)
        {
            // The five steps always run in this sequence on the same representation, and the
            // resulting Mesh is returned.
            itemRepresentation.PrepareMeshes(mMeshLoader);
            itemRepresentation.CombineTextures(spec, mTextureLoader, mTextureCombiner);
            itemRepresentation.BuildAtlas(mAtlasCombiner, spec);
            itemRepresentation.ApplyTextures(mSetter, spec);
            itemRepresentation.AttachMeshes();
            return itemRepresentation.Mesh;
        }

        public IAttachable CombineMeshes(IAttachable itemRepresentation)
        {
            // The source is disposed after its anchors and material settings are copied, so
            // callers must use only the returned object from here on.
            var result = mMeshCombiner.CombineMeshes(itemRepresentation);
            itemRepresentation.TransferAnchorPoints(result);
            mSetter.CopyFromTo(itemRepresentation, result);

            itemRepresentation.Dispose();

            return result;
        }

        /// <summary>
        /// Creates an element under the given parent and recurses for each child item with that
        /// element as parent. It returns the parent when one exists, otherwise the new element; the
        /// recursive calls ignore the returned value.
        /// </summary>
        private IVisualItemCombinationElement GenerateCombinationHierarchy(IVisualItem item, IVisualItemCombinationElement parent)
        {
            var result = new VisualItemCombinationElement(item, parent);
            item.Apply(i => GenerateCombinationHierarchy(i, result));
            return parent ?? result;
        }
    }
}
