/*
 * Chooses the squad entities that should receive a rebel and yields one
 * AddRebelToRebelSquadCalculationResult per squad. Each result carries TemplateID and the shared
 * rebel support system. When OverrideSquadTemplateID is non-zero, the squads are the world map
 * agents whose template reference equals it. Otherwise the squad is the given entity, if it has a
 * WorldMapRebelSquadComponent. Null is returned when TemplateID is zero, when no squad matches, or
 * when no IRebelSupportSystem is registered.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.RebelSupport;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    public class AddRebelToRebelSquadCalculation : ASharedEntityCalculation
    {
        /// <summary>
        /// Zero means no override, and the squad is then taken from the entity the calculation runs
        /// on.
        /// </summary>
        public int OverrideSquadTemplateID { get; set; }
        public int TemplateID { get; set; }
        
        [UsedImplicitly]
        public AddRebelToRebelSquadCalculation()
        {
        }
        
        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(
            ICalculationParameters calculationParameters, 
            Entity entity)
        {
            if (TemplateID == 0) //template id always required
            {
                return null;
            }
            List<Entity> squadsToAddRebelTo = new List<Entity>();
            if (OverrideSquadTemplateID != 0)
            {
                // The search runs over the meta systems' entity system and only includes entities
                // that have a WorldMapAgentComponent.
                var squads = calculationParameters.GameworldInstance.MetaSystemsContext.EntitySystem
                    .GetEntitiesAndComponents<WorldMapAgentComponent>().Where(a =>
                    {
                        TemplateReferenceComponent templateReferenceComponent = null;
                        // Agents without a TemplateReferenceComponent can never match the
                        // override.
                        if (!a.Key.TryGetComponent(out templateReferenceComponent))
                        {
                            return false;
                        }
                        return templateReferenceComponent.Reference == OverrideSquadTemplateID;
                    }).ToArray();
                
                // No matching squad gives null instead of an empty sequence, the same as the other
                // failure cases.
                if (squads.IsEmpty())
                {
                    return null;
                }
                
                squadsToAddRebelTo = squads.Select(a => a.Key).ToList();
            }
            else if(entity.HasComponent<WorldMapRebelSquadComponent>())
            {
                squadsToAddRebelTo.Add(entity);
            }
            else
            {
                return null;
            }
            //resolve RebelSupportSystem
            IRebelSupportSystem rebelSupportSystem = calculationParameters.GameworldInstance.MetaSystemsContext.Get<IRebelSupportSystem>();
            if (rebelSupportSystem == null)
            {
                return null;
            }
            
            // Select is lazy, so the results are only created when the caller enumerates the
            // sequence. All of them share one rebel support system.
            return squadsToAddRebelTo.Select(a => new AddRebelToRebelSquadCalculationResult(a, TemplateID, rebelSupportSystem));
        }
    }
}
