/*
 * Finds one item, matched by template reference id, and produces a result that destroys a single
 * unit of it. GenerateCalculationResult first searches the entity's own slots through
 * SearchAndReturnItem. If CheckTeammates is set, it then searches the members of the source's
 * team. The result is aimed at whichever entity held the match, and when no one holds the item,
 * Throw.InvalidOperation is called.
 */
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DestroyItemCalculation : ASharedEntityCalculation {

        /// <summary>
        /// Template reference id an item must carry to match, compared against
        /// TemplateReferenceComponent.Reference.
        /// </summary>
        public int Item { get; set; }
        public bool CheckTeammates { get; set; }

        [UsedImplicitly]
        public DestroyItemCalculation() {
        }

        // --- ASharedEntityCalculation implementation

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {
            // The entity's own inventory is checked before any teammate, so a match here returns
            // at once with the entity as the result's target.
            Entity item = SearchAndReturnItem(entity);
            if (item != null) {
                return new DestroyItemCalculationResult(entity, item, 1);
            }

            TeamComponent invokerTeamComponent;
            // Team members are tried in the team's order, and the first one holding a match gives
            // up the item. The team is searched only when CheckTeammates is set.
            if (CheckTeammates && calculationParameters.Source.TryGetComponent(out invokerTeamComponent)) {
                foreach (Entity teamMember in invokerTeamComponent.Team.Members) {
                    item = SearchAndReturnItem(teamMember);
                    if (item != null) {
                        return new DestroyItemCalculationResult(teamMember, item, 1);
                    }
                }
            }

            // Reached only when no searched entity held a match; the item id is passed as the
            // message argument.
            Throw.InvalidOperation("No one has a [0]! How did you get here?", Item);
            return null;
        }

        /// <summary>
        /// Returns the first item whose template reference equals Item, or null for an entity
        /// without a SlotsComponent or without a match; items lacking a TemplateReferenceComponent
        /// are skipped.
        /// </summary>
        protected Entity SearchAndReturnItem(Entity entity) {
            SlotsComponent slotsComponent;
            if (entity.TryGetComponent(out slotsComponent)) {
                // Each slot maps to its first matching item or null, and the outer FirstOrDefault
                // takes the first non-null one. Because Select is lazy, the search stops at the
                // first slot that has a match.
                return slotsComponent.Slots
                                    .Select(s => s.Value.Items.Where(i => i.HasComponent<TemplateReferenceComponent>())
                                        .FirstOrDefault(c => c.GetComponent<TemplateReferenceComponent>().Reference == Item))
                                    .FirstOrDefault(e => e != null);
            }
            return null;
        }
    }
}
