/*
 * Holds one layer of a texture combination: a layer number, an offset, a scale and sixteen texture
 * slots addressed by TextureType. Texture and BumpMap are shortcuts into the Diffuse and Normal
 * slots, so they share storage with the indexer. Equality compares the layer, the offset, the
 * scale and the identity of every slot. Enumeration walks all slots in index order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.UnityCommons.Interfaces.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data
{
    [Serializable]
    public class TextureCombinationElement : IEquatable<TextureCombinationElement>, IEnumerable<ITexture>
    {
        [SerializeField]
        private int mLayer;

        /// <summary>
        /// Sixteen slots, one for each TextureType value cast to int; slots that are never set stay
        /// null.
        /// </summary>
        [SerializeField]
        private readonly ITexture[] mTextures;

        [SerializeField]
        private Vector2 mOffset;

        [SerializeField]
        private Vector2 mScale;

        public TextureCombinationElement()
        {
            mOffset = Vector2.zero;
            mScale = Vector2.one;
            mTextures = new ITexture[16];
        }

        public int Layer
        {
            set { mLayer = value; }
            get { return mLayer; }
        }

        public ITexture Texture
        {
            set { this[TextureType.Diffuse] = value; }
            get { return this[TextureType.Diffuse]; }
        }

        public ITexture BumpMap
        {
            set { this[TextureType.Normal] = value; }
            get { return this[TextureType.Normal]; }
        }

        public Vector2 Offset
        {
            set { mOffset = value; }
            get { return mOffset; }
        }

        public Vector2 Scale
        {
            set { mScale = value; }
            get { return mScale; }
        }

        /// <summary>
        /// Casts the enum straight to an array index, so any TextureType value outside 0 to 15
        /// throws IndexOutOfRangeException.
        /// </summary>
        public ITexture this[TextureType type]
        {
            set { mTextures[(int) type] = value; }
            get { return mTextures[((int) type)]; }
        }

        public bool Equals(TextureCombinationElement other)
        {
            bool areEqual = true;
            // Slots compare by reference, so two distinct ITexture objects count as different even
            // if their own Equals would match.
            for(int i = 0;i < 16;i++)
                areEqual &= ReferenceEquals(mTextures[i], other.mTextures[i]);

            return Layer == other.Layer && Offset == other.Offset && Scale == other.Scale && areEqual;
        }

        /// <summary>
        /// Yields all sixteen slots, null ones included, so callers must skip the empty ones.
        /// </summary>
        public IEnumerator<ITexture> GetEnumerator()
        {
            return mTextures.AsEnumerable().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override bool Equals(object obj)
        {
            if(ReferenceEquals(null, obj)) return false;
            // Requires the exact type, so an instance of a subclass never equals a
            // TextureCombinationElement.
            if(obj.GetType() != typeof(TextureCombinationElement)) return false;
            return Equals((TextureCombinationElement) obj);
        }
    }
}
