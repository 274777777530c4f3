/*
 * Holds a mesh given up front instead of loading one from an item. When textures are combined, it
 * merges its children's texture results into its own Texture and passes nothing up to its parent.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.CharacterCreation.Data
{
    public class DynamicCombinationElement : ACombinationElement
    {
        public DynamicCombinationElement(IAttachable mesh, IVisualItemCombinationElement parent = null)
        {
            Mesh = mesh;
            Parent = parent;
        }

        //returns empty list
        public override IEnumerable<TextureCombinationElement> CombineTextures(TextureCombiningSpecification target, ITextureItemLoader loader, ITextureCombiner combiner)
        {
            var subTextures = new List<TextureCombinationElement>();
            // ToList snapshots the children before any of them runs, since a child without a mesh
            // reassigns parents and disposes itself inside CombineTextures.
            this.ToList().Apply(c => subTextures.AddRange(c.CombineTextures(target, loader, combiner)));
            Texture = combiner.CombineTextures(target, subTextures);
            return new List<TextureCombinationElement>();
        }
    }
}
