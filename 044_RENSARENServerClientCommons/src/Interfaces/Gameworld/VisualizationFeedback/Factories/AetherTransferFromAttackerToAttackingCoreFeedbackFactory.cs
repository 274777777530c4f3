/*
 * Builds an aether transfer feedback from the acting agent (Source) to that agent's own core
 * (SourceCore), with no hint and no serializable settings.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback.Factories
{
    public class AetherTransferFromAttackerToAttackingCoreFeedbackFactory : AnCoreAtherTransferEffectFeedbackFactory
    {
        #region implementation of ICoreAtherTransferEffectFeedbackFactory

        public override IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Empty map: no settings are read from JSON.
            return new Dictionary<string, SerializableMember>();
        }

        public override CoreAetherTransferEffectFeedback Create(ulong id, ActivityParameters parameters)
        {
            // Ids and positions follow the same order, Source before SourceCore, and both
            // positions come from position components in the entity system.
            var feedback = new CoreAetherTransferEffectFeedback((int)parameters.Source.Id, (int)parameters.SourceCore.Id,
                ExtractSourcePosition(parameters),
                ExtractSourceCorePosition(parameters))
            {
                EffectFeedback = parameters.EffectFeedbackBuilder.Build()
            };
            return feedback;
        }

        #endregion
    }
}
