/*
 * Movement trigger that adds nothing to ARuntimeMovementTrigger; its constructor passes the
 * definition and gameworld instance straight to the base class.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class UnconditionalMovementTrigger : ARuntimeMovementTrigger
    {
        public UnconditionalMovementTrigger(IMovementTriggerDefinition movementTriggerDefinition, IGameworldInstance gameworldInstance)
            : base(movementTriggerDefinition, gameworldInstance)
        {
        }
    }
}
