/*
 * Abstract base for a saved reinforcement-call component whose concrete types decide when
 * reinforcements may be called. Savegames keep the Armed flag and the Pause counter. Subclasses
 * supply Instantiate, CheckCondition, which tests a float ally value, and ResetPause.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public abstract class ACallReinforcementsComponent : IInstantiableComponent, IInstantiable
    {
        /// <summary>
        /// Starts false on every new instance, so a component is disarmed until something sets it.
        /// </summary>
        [IncludeInSavegame]
        public bool Armed { get; set; } = false;
        [IncludeInSavegame]
        public int Pause { get; set; } = 0;

        [UsedImplicitly]
        public ACallReinforcementsComponent()
        {
        }

        /// <summary>
        /// Subclasses return the per-entity copy made from this definition.
        /// </summary>
        public abstract object Instantiate();
        public abstract bool CheckCondition(float allies);
        public abstract void ResetPause();
    }
}
