/*
 * Builds an aether transfer feedback that starts and ends at the target core and is tagged with
 * the "Invisible" hint; the factory has no serializable settings.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback.Factories
{
    public class AdditionalAetherForTargetCoreFeedbackFactory : AnCoreAtherTransferEffectFeedbackFactory
    {
        #region implementation of ICoreAtherTransferEffectFeedbackFactory

        public override IDictionary<string, SerializableMember> GetMemberMap()
        {
            // An empty member map gives JSON no properties to fill on this factory.
            return new Dictionary<string, SerializableMember>();
        }

        public override CoreAetherTransferEffectFeedback Create(ulong id, ActivityParameters parameters)
        {
            // Both ids and both positions come from TargetCore, so the transfer covers no
            // distance; the position is looked up twice in the entity system.
            var coreAetherTransferEffectFeedback = new CoreAetherTransferEffectFeedback((int)parameters.TargetCore.Id, (int)parameters.TargetCore.Id, ExtractTargetCorePosition(parameters), ExtractTargetCorePosition(parameters));
            coreAetherTransferEffectFeedback.VisualizationHint = "Invisible";
            coreAetherTransferEffectFeedback.EffectFeedback = parameters.EffectFeedbackBuilder.Build();
            return coreAetherTransferEffectFeedback;
        }

        #endregion
    }
}
