/*
 * Builds an aether transfer feedback placed entirely on the target core and tagged "AetherBolt",
 * differing from the invisible variant only in that hint.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback.Factories
{
    public class AetherBoltOnTargetCoreFeedbackFactory : AnCoreAtherTransferEffectFeedbackFactory
    {
        #region implementation of ICoreAtherTransferEffectFeedbackFactory

        public override IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Empty map: no settings are read from JSON.
            return new Dictionary<string, SerializableMember>();
        }

        public override CoreAetherTransferEffectFeedback Create(ulong id, ActivityParameters parameters)
        {
            // The target core's id and position fill both ends of the transfer.
            var coreAetherTransferEffectFeedback = new CoreAetherTransferEffectFeedback((int)parameters.TargetCore.Id, (int)parameters.TargetCore.Id, ExtractTargetCorePosition(parameters), ExtractTargetCorePosition(parameters));
            coreAetherTransferEffectFeedback.VisualizationHint = "AetherBolt";
            // Nests the feedback built from the activity's builder inside the transfer, with one
            // Build call for each created object.
            coreAetherTransferEffectFeedback.EffectFeedback = parameters.EffectFeedbackBuilder.Build();
            return coreAetherTransferEffectFeedback;
        }

        #endregion
    }
}
