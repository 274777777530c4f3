/*
 * Chooses which world-map squads gain or lose start skills and emits one
 * ModifySkillOnRebelSquadCalculationResult per chosen entity. Zero IDs are filtered out of
 * SkillIDs first. The targets are either every WorldMapAgentComponent entity whose template
 * reference equals OverrideSquadTemplateID, or else the evaluated entity if it carries a
 * WorldMapRebelSquadComponent. Results are produced only when a rebel support system exists in the
 * meta systems context.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using System.Collections.Generic;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Core.Compatibility.Annotations.ReSharper;
    using Core.Compatibility.Functional;
    using RENSAREN.ServerClientCommons.GameLogic.Components;
    using RENSAREN.ServerClientCommons.Metagameplay.Components;
    using System.Linq;

    public class ModifySkillsOnRebelSquadCalculation : ASharedEntityCalculation
    {
        public List<int> SkillIDs { get; set; } = new List<int>(0);
        public int OverrideSquadTemplateID { get; set; }
        public bool Remove { get; set; }

        [UsedImplicitly]
        public ModifySkillsOnRebelSquadCalculation()
        {
        }

        protected override IEnumerable<ICalculationResult> GenerateMultipleCalculationResults(ICalculationParameters calculationParameters, Entity entity)
        {
            // For example, SkillIDs [0, 12, 0, 7] becomes [12, 7], and a list of only zeros makes
            // the method return null.
            var skillIDs = SkillIDs.Where(a => a != 0).ToList();
            if (skillIDs.IsEmpty())
            {
                return null;
            }

            var result = new List<Entity>();

            // With an override, no rebel-squad component is checked, so any world-map agent with
            // the matching template reference qualifies.
            if (OverrideSquadTemplateID != 0)
            {
                var worldmapentities = calculationParameters.GameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponents<WorldMapAgentComponent>()
                                          .Where(a =>
                                          {
                                              TemplateReferenceComponent templateRef;
                                              if (!a.Key.TryGetComponent(out templateRef))
                                              {
                                                  return false;
                                              }
                                              return templateRef.Reference == OverrideSquadTemplateID;
                                          })
                                          .ToArray();
                // If no agent matches the override template, no results are produced.
                if (worldmapentities.IsEmpty())
                {
                    return null;
                }

                result = worldmapentities
                         .Select(a => a.Key)
                         .ToList();
            }
            else
            {
                if (!entity.HasComponent<WorldMapRebelSquadComponent>())
                {
                    return null;
                }
                result.Add(entity);
            }

            // Only the presence of this system is checked, because it is not otherwise used here;
            // when it is absent, every result is suppressed.
            var rebelSupportSystem = calculationParameters.GameworldInstance.MetaSystemsContext.Get<RENSAREN.ServerClientCommons.Metagameplay.RebelSupport.IRebelSupportSystem>();
            if (rebelSupportSystem == null)
            {
                return null;
            }

            // Every result shares the same filtered skill list and the same Remove flag.
            return result.Select(a => new ModifySkillOnRebelSquadCalculationResult(a, skillIDs, Remove));
        }
    }
}
