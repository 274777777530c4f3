/*
 * Event payload describing an entity moving to a grid position, with the locomotion parameters in
 * use and a flag telling handlers whether to run the noise activity. All fields are readonly and
 * set once in the constructor, and ToString leaves out the noise flag.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class MovingEvent : IEvent
    {
        public readonly Entity Entity;
        public readonly ILocomotionParameters LocomotionParameters;
        public readonly bool ExecuteNoiseActivtiy;
        public readonly IntVector2D Position;

        public MovingEvent(Entity entity, IntVector2D pos, ILocomotionParameters locomotionParameters, bool executeNoiseActivtiy)
        {
            Entity = entity;
            Position = pos;
            LocomotionParameters = locomotionParameters;
            ExecuteNoiseActivtiy = executeNoiseActivtiy;
        }

        public override string ToString()
        {
            return $"{nameof(MovingEvent)}(entity: {Entity}, position: {Position}, locomotionParameters: {LocomotionParameters})";
        }
    }
}
