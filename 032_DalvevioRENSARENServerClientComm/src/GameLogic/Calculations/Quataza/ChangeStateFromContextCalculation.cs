/*
 * Base for calculations that switch a state component to a state id read from the trigger context.
 * Each subclass only chooses which component of the entity to change; this class reads the id,
 * asks for the component and wraps both in a ChangeStateCalculationResult.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public abstract class ChangeStateFromContextCalculation : ASharedEntityCalculation
  {
    /// <summary>
    /// Declares the state id as a required context entry, so the context read in
    /// GenerateCalculationResult has a value to find.
    /// </summary>
    public override IEnumerable<string> RequiredContextEntries
    {
      get { return new List<string> {ContextEntries.StateId}; }
    }

    protected abstract StateComponent GetComponent(EntitySystem entitySystem,Entity entity);

    [UsedImplicitly]
    public ChangeStateFromContextCalculation()
    {
    }

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
    {
      var stateId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.StateId);
      // The component may be null when the subclass finds none; it is passed on unchanged.
      StateComponent component = GetComponent(calculationParameters.GameworldInstance.MetaSystemsContext.EntitySystem,entity);

      return new ChangeStateCalculationResult(entity, component, stateId);
    }
  }
}
