/*
 * Builds a core-to-core aether transfer feedback going from SourceCore to TargetCore, with no hint
 * and no JSON settings.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback.Factories
{
    public class AetherTransferFromSourceCoreToTargetCoreFeedbackFactory : AnCoreAtherTransferEffectFeedbackFactory
    {
        #region implementation of ICoreAtherTransferEffectFeedbackFactory

        public override IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Empty map: no settings are read from JSON.
            return new Dictionary<string, SerializableMember>();
        }

        public override CoreAetherTransferEffectFeedback Create(ulong id, ActivityParameters parameters)
        {
            // Both ends are cores; AetherTransferFromTargetCoreToSourceCoreFeedbackFactory builds
            // the reverse direction by swapping both the id pair and the position pair.
            var feedback = new CoreAetherTransferEffectFeedback((int)parameters.SourceCore.Id, (int)parameters.TargetCore.Id,
                ExtractSourceCorePosition(parameters),
                ExtractTargetCorePosition(parameters))
            {
                EffectFeedback = parameters.EffectFeedbackBuilder.Build()
            };
            return feedback;
        }

        #endregion
    }
}
