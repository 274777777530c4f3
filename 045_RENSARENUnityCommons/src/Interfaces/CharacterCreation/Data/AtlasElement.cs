/*
 * Pairs a texture combination element with an attachable mesh. Two elements are equal only when
 * both properties match under ==.
 */
using System;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data
{
    public class AtlasElement : IEquatable<AtlasElement>
    {
        #region Properties

        public TextureCombinationElement Texture
        {
            get; set; 
        }

        public IAttachable Mesh
        {
            get; set;
        }

        #endregion

        #region Overrides

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The exact type must match, so an instance of a subclass is never equal to an
            // AtlasElement.
            if (obj.GetType() != typeof (AtlasElement)) return false;
            return Equals((AtlasElement) obj);
        }

        public bool Equals(AtlasElement other)
        {
            if (ReferenceEquals(null, other)) return false;
            // Each property is compared with ==, which uses an operator defined by its type if one
            // exists and reference equality otherwise.
            return Texture == other.Texture && Mesh == other.Mesh;
        }

        #endregion
    }
}
