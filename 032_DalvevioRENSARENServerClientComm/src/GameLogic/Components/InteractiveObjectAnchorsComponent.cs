/*
 * Holds named anchor positions as protobuf field 1, not saved; Instantiate copies the list into a
 * new one while the Anchor objects stay shared.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class InteractiveObjectAnchorsComponent : IInstantiableComponent
    {
        [ProtoContract]
        public class Anchor
        {
            [ProtoMember(1)]
            public string Name;
            [ProtoMember(2)]
            public SerializableVector3 Position;
        }

        public object Instantiate()
        {
            // Anchors must not be null here, because ToList throws ArgumentNullException on null;
            // an edit to one Anchor shows in both copies.
            return new InteractiveObjectAnchorsComponent
            {
                Anchors = Anchors.ToList()
            };
        }

        // ReSharper disable once InconsistentNaming
        [ProtoMember(1)]
        [IgnoreInSavegame]
        public List<Anchor> Anchors = new List<Anchor>();
    }
}
