/*
 * Base for factories that turn activity parameters into a CoreAetherTransferEffectFeedback;
 * subclasses choose which two of Source, SourceCore and TargetCore form the ends and resolve their
 * grid positions through the protected helpers. Each helper passes one composite plus the
 * gameworld's entity system to a shared lookup. Each subclass decides through its member map which
 * of its settings are serialized.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback.Factories
{
    /// <summary>
    /// This class defines the base for factories that are intended to create a CoreAetherTransferEffectFeedback.
    /// </summary>
    public abstract class AnCoreAtherTransferEffectFeedbackFactory : ICoreAtherTransferEffectFeedbackFactory, IJsonSerializableObject
    {
        #region interface implementation

        public abstract IDictionary<string, SerializableMember> GetMemberMap();

        /// <summary>
        /// Creates a CoreAetherTransferEffectFeedback
        /// </summary>
        /// <returns>the created CoreAetherTransferEffectFeedback</returns>
        public abstract CoreAetherTransferEffectFeedback Create(ulong id, ActivityParameters parameters);

        #endregion

        protected IntVector2D ExtractSourceCorePosition(ActivityParameters parameters)
        {
            return ExtractPosition(parameters.SourceCore, parameters.GameworldInstance.EntitySystem);
        }

        protected IntVector2D ExtractTargetCorePosition(ActivityParameters parameters)
        {
            return ExtractPosition(parameters.TargetCore, parameters.GameworldInstance.EntitySystem);
        }

        protected IntVector2D ExtractSourcePosition(ActivityParameters parameters)
        {
            return ExtractPosition(parameters.Source, parameters.GameworldInstance.EntitySystem);
        }

        private IntVector2D ExtractPosition(IIdentifiableComposite composite, IEntitySystem entitySystem)
        {
            // Casts the ulong Id to int to index the entity system, then reads GridPosition from
            // that entity's position component; the composite and GameworldInstance must be set.
            return entitySystem.GetComponent<IPositionComponent>(entitySystem[(int)composite.Id]).GridPosition;
        }

    }
}
