/*
 * For each entity whose TemplateReferenceComponent reference equals TemplateId, adds a despawn
 * result and then a destroy result. The entity the calculation runs on is not used. No match gives
 * an empty list, and a TemplateId of zero matches references that are zero.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    /// <summary>
    /// <para>Despawns and destroys all entities whose <see cref="TemplateReferenceComponent"/> matches the specified template id.</para>
    /// </summary>
    public class DespawnAndDestroyWorldMapAgentsWithTemplateIdCalculation : ASharedEntityCalculation
    {
        public int TemplateId { get; set; }

        [UsedImplicitly]
        public DespawnAndDestroyWorldMapAgentsWithTemplateIdCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(
            ICalculationParameters calculationParameters, Entity entity)
        {
            var retVal = new List<ICalculationResult>();

            foreach (var kvp in calculationParameters.EntitySystem
                     .GetEntitiesAndComponent<TemplateReferenceComponent>().Where(kvp =>
                     {
                         return kvp.Value.Reference == TemplateId;
                     }))
            {
                // Each matching entity gets its despawn result right before its destroy result.
                retVal.Add(new DespawnWorldMapAgentCalculationResult(kvp.Key));
                retVal.Add(new DestroyEntityCalculationResult(kvp.Key));
            }

            return retVal;
        }
    }
}
