/*
 * Spawns a world map agent from an entity template onto the node whose template id is NodeId,
 * subject to a percentage roll. TemplateId zero means the template comes from the trigger context.
 * A missing template, a missing node or a failed roll gives null.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// <para>Spawns a world map agent from the template <see cref="TemplateId"/> on the node with the template id <see cref="NodeId"/>.</para>
    /// </summary>
    public class SpawnWorldMapAgentFromTemplateOnNodeCalculation : ASharedEntityCalculation
    {
        public int TemplateId { get; set; }
        public int NodeId { get; set; }
        /// <summary>
        /// Compared against a roll from 0 to 99. The default of 100, and any higher value, always
        /// passes.
        /// </summary>
        public int Chance { get; set; }

        [UsedImplicitly]
        public SpawnWorldMapAgentFromTemplateOnNodeCalculation()
        {
            Chance = 100;
        }

        #region Overrides of ASharedEntityCalculation

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            // Taking the modulo by 100 gives 0 to 99, and the test uses <=. With Chance 50 the
            // values 0 to 50 pass, which is 51 of 100. Chance 0 still passes on a roll of 0.
            var randomNumber = calculationParameters.RandomNumberGenerator.GetRandomUnsignedInt() % 100;
            if (randomNumber <= Chance)
            {
                var templateId = TemplateId;
                // A zero TemplateId falls back to the SpawnableEntity entry of the trigger
                // context. If that is also zero, nothing is spawned.
                if (templateId == 0)
                {
                    templateId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(
                        TriggerActivity.ContextEntries.SpawnableEntity);
                }

                if (templateId == 0)
                {
                    return null;
                }

                var entityTemplate = calculationParameters.GameworldInstance.EntityFactory.GetEntityTemplate(templateId);

                if (entityTemplate != null)
                {
                    // NodeId is looked up as a node template id, and the null-conditional turns a
                    // missing graph node into a null entity.
                    var nodeEntity = calculationParameters.GameworldInstance.MetaSystemsContext.NodeGraphSystem
                        .GetGraphNodeFromTemplateId(NodeId)?.Entity;

                    if (nodeEntity != null)
                    {
                        // The node entity is passed twice to the result.
                        return new SpawnWorldMapAgentCalculationResult(entityTemplate, nodeEntity, nodeEntity);
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
