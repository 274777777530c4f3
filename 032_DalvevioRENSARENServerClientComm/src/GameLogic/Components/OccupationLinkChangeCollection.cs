/*
 * Holds a tile's occupation links as an ordered list with lookup by direction or by position.
 * FullSerializer stores it through the private list marked fsProperty rather than as an
 * enumerable. Both the list constructor and Instantiate clone every link, so a copied collection
 * never shares link objects with its source.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    [FullSerializer.fsIgnoreIEnumberable]
    public class OccupationLinkChangeCollection : IEnumerable<OccupationLink>, IInstantiable
    {
        [FullSerializer.fsProperty]
        private readonly List<OccupationLink> mLinks;

        [ProtoIgnore]
        public int Length { get { return mLinks.Count; } }

        public OccupationLink this[DirectionType direction] => GetByDirection (direction);

        public OccupationLink this[int index] => mLinks[index];

        public OccupationLinkChangeCollection()
        {
            mLinks = new List<OccupationLink> ();
        }

        public OccupationLinkChangeCollection (List<OccupationLink> others)
        {
            // Each link is cloned with OccupationLink.Instantiate, which still shares its
            // line-of-sight height data with the source link.
            mLinks = others.Select (p => (OccupationLink) p.Instantiate ()).ToList ();
        }

        public IEnumerator<OccupationLink> GetEnumerator ()
        {
            return mLinks.GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }

        public object Instantiate ()
        {
            return new OccupationLinkChangeCollection (mLinks);
        }

        /// <summary>
        /// Linear search returning the first link with the given direction, or null when none
        /// matches. Add does not check directions, so a later link with a repeated direction is
        /// never returned here.
        /// </summary>
        public OccupationLink GetByDirection(DirectionType direction)
        {
            for (int i = 0; i < mLinks.Count; i++)
            {
                if (mLinks[i].Direction == direction)
                {
                    return mLinks[i];
                }
            }

            return null;
        }

        public void Add (OccupationLink otherLink)
        {
            mLinks.Add (otherLink);
        }
    }
}
