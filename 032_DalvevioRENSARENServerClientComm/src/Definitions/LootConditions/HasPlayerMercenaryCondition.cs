/*
 * Passes when the gameworld holds a player agent built from the given mercenary template.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.LootConditions
{
  public class HasPlayerMercenaryCondition : AAvailabilityCondition
  {
    public int MercenaryId { get; set; }


    public override bool IsFulfilledBy(ILootTableParameters parameters) {
      // Matches an entity only if it has IsPlayerAgentComponent and its TemplateReferenceComponent
      // Reference equals MercenaryId. Entities without a reference component never match.
      return parameters.GameworldInstance.MetaSystemsContext.EntitySystem.Query(e => {
        TemplateReferenceComponent refComp;
        return e.HasComponent<IsPlayerAgentComponent>() && e.TryGetComponent(out refComp) && refComp.Reference == MercenaryId;
      }).Any();
    }
  }
}
