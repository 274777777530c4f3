/*
 * Describes one interaction tile: its position relative to an owning object, the skill ids usable
 * there, its links and a validity flag, all written by protobuf-net.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class InteractionTile
    {
        /// <summary>
        /// Holds the position as IntVector2D. The public property converts to and from
        /// SerializableIntVector2 implicitly, so only the serializable form is written.
        /// </summary>
        [ProtoIgnore]
        private IntVector2D mRelativePositionInternal { get; set; }

        [ProtoMember (1)]
        public SerializableIntVector2 RelativePosition
        {
            get
            {
                return mRelativePositionInternal;
            }

            set
            {
                mRelativePositionInternal = value;
            }
        }

        [ProtoMember (2)]
        public List<int> SkillIds { get; set; }

        [ProtoMember (4)]
        public List<InteractionTileLink> Links { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write the flag even when it is false, the default value.
        /// </summary>
        [ProtoMember (5, IsRequired = true)]
        public bool IsValidInteractionTile { get; set; }

        [UsedImplicitly]
        public InteractionTile ()
        {
            Links = new List<InteractionTileLink> ();
            SkillIds = new List<int> ();
        }

        /// <summary>
        /// Copies into new lists, so adding or removing skills or links on the copy leaves the
        /// template's lists unchanged.
        /// </summary>
        public InteractionTile (InteractionTile template)
        {
            mRelativePositionInternal = template.mRelativePositionInternal;
            IsValidInteractionTile = template.IsValidInteractionTile;
            SkillIds = new List<int> (template.SkillIds);
            Links = new List<InteractionTileLink> (template.Links);
        }
    }
}
