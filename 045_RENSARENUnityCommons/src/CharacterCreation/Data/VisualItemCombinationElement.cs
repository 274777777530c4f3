/*
 * Mirrors an IVisualItem and its sub-items as a tree of combination elements, loads a mesh per
 * node, then combines textures bottom-up. PrepareMeshes must run before CombineTextures, because a
 * node whose mesh is still null counts as texture-only: it returns its own and its children's
 * textures for an ancestor to combine, hands its children to its parent and disposes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.UnityCommons.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RENSAREN.UnityCommons.CharacterCreation.Data
{
    public class VisualItemCombinationElement : ACombinationElement
    {
        private readonly IVisualItem mItem;

        public VisualItemCombinationElement(IVisualItem item, IVisualItemCombinationElement parent = null)
        {
            Parent = parent;
            mItem = item;
            // Creates one child element for each sub-item of the item, with this node as its
            // parent.
            item.Apply(i => new VisualItemCombinationElement(i, this));
        }

        public override void PrepareMeshes(IMeshLoader loader)
        {
            Mesh = loader.LoadMesh(mItem);
            this.Apply(c => c.PrepareMeshes(loader));
        }

        public override IEnumerable<TextureCombinationElement> CombineTextures(TextureCombiningSpecification target, ITextureItemLoader loader, ITextureCombiner combiner)
        {
            // A non-null Texture means this node was already combined, so calling again only
            // returns an empty list.
            if (Texture == null)
            {
                List<TextureCombinationElement> textures = (mItem.Texture !=null)? loader.LoadTexture(mItem.Texture, target.UVTemplate, target.BlendType).ToList() : new List<TextureCombinationElement>();

                this.ToList().Apply(c => textures.AddRange(c.CombineTextures(target, loader, combiner)));

                if (Mesh == null)
                {
                    this.ToList().Apply(c => c.Parent = Parent);
                    Dispose();
                    return textures;
                }

                Texture = combiner.CombineTextures(target, textures);
            }
            return new List<TextureCombinationElement>();
        }
    }
}
