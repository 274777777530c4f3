/*
 * Describes daytime ranges, each with a From and a To value and an object state number, written by
 * protobuf and left out of savegames.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class InteractiveDayNightComponent : IInstantiableComponent
    {
        [System.Serializable]
        [ProtoContract]
        public class DaytimeState
        {
            [ProtoMember(1)]
            public float From;
            [ProtoMember(2)]
            public int InteractiveObjectState;
            [ProtoMember(3)]
            public float To;
        }

        public object Instantiate()
        {
            // The same States list is handed over, so the clone and this instance share it and
            // each sees the other's changes.
            return new InteractiveDayNightComponent()
            {
                States = States
            };
        }

        [IgnoreInSavegame]
        [ProtoMember(1)]
        public List<DaytimeState> States = new List<DaytimeState>();
    }
}
