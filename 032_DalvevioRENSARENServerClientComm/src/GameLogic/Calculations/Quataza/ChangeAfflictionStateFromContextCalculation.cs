/*
 * Gives the state-change calculation a component to act on: the entity's first affliction-state
 * component whose affliction id equals AfflictionId.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class ChangeAfflictionStateFromContextCalculation : ChangeStateFromContextCalculation
  {
    public Int32 AfflictionId { get; set; }

    protected override StateComponent GetComponent(EntitySystem entitySystem,Entity entity)
    {
      // A null entity, or one with no matching affliction component, yields null rather than an
      // exception.
      if (entity != null)
        return entity.GetComponents<AfflictionStateComponent>().FirstOrDefault(p => p.AfflictionId == AfflictionId);
      return null;
    }
  }
}
