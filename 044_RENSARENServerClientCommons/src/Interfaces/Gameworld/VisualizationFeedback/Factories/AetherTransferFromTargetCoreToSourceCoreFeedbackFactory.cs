/*
 * Builds a core-to-core aether transfer feedback from TargetCore back to SourceCore whose hint
 * comes from a configurable property, the only factory here whose member map is not empty.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback.Factories
{
    public class AetherTransferFromTargetCoreToSourceCoreFeedbackFactory : AnCoreAtherTransferEffectFeedbackFactory
    {
        #region implementation of ICoreAtherTransferEffectFeedbackFactory

        public override IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Registers the VisualizationHint property, so a serialized form of this factory can
            // carry the hint.
            return new MemberMapBuilder<AetherTransferFromTargetCoreToSourceCoreFeedbackFactory>(this)
                .Property("VisualizationHint")
                .Build();
        }

        public override CoreAetherTransferEffectFeedback Create(ulong id, ActivityParameters parameters)
        {
            var feedback = new CoreAetherTransferEffectFeedback((int)parameters.TargetCore.Id, (int)parameters.SourceCore.Id,
                ExtractTargetCorePosition(parameters),
                ExtractSourceCorePosition(parameters))
            {
                EffectFeedback = parameters.EffectFeedbackBuilder.Build(),
                VisualizationHint = VisualizationHint
            };
            return feedback;
        }

        public string VisualizationHint { get; set; }

        #endregion
    }
}
