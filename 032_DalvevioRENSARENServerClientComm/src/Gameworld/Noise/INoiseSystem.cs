using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise
{
    /// <summary>
    /// Turns noises into hearing checks, and listens to movement events and turn phases.
    /// </summary>
    public interface INoiseSystem : ITurnPhaseListener,
        IEventListener<MovingEvent>,
        IEventSystemInterest
    {
        /// <summary>
        /// OnNoise will determine which entities can hear the noise based on the position and radius of the noise.
        /// </summary>
        /// <param name="sourceEntity">Entity who issued the noise</param>
        /// <param name="noisePosition">Position of noise</param>
        /// <param name="noiseType">The type of noise sound</param>
        /// <param name="noiseId">Skill id or the way the noise was invoked</param>
        /// <param name="noiseRadius">The max radius the noise can be heard</param>
        void OnNoise(Entity sourceEntity, IntVector2D noisePosition, NoiseType noiseType, int noiseId, int noiseRadius);

        /// <summary>
        /// Check where the entity will hear noise based on the noise parameters and obstacles.
        /// </summary>
        /// <param name="hearingEntity">The entity the noise is hearable</param>
        /// <param name="noisePosition">Position of noise</param>
        /// <param name="noiseType">The type of noise sound</param>
        /// <param name="noiseRadius">The max radius the noise can be hear</param>
        bool DoesEntityHear(Entity hearingEntity, IntVector2D noisePosition, NoiseType noiseType, int noiseRadius);
    }
}
