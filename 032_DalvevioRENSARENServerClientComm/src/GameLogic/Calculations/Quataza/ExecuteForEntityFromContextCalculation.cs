/*
 * Runs an inner entity calculation on every entity whose gameplay character id equals the
 * character id in the trigger context. Implementing IEnumerable together with Add allows the inner
 * calculations to be written as a collection initializer. Add merges them into a single inner
 * calculation, and enumerating yields that calculation's own required context entries.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  [fsIgnoreIEnumberable]
  public class ExecuteForEntityFromContextCalculation : ASourceCalculation, IEnumerable<IRequiredContextEntries>
  {
    public override void ApplyTo(ActivityParameters activityParameters)
    {
      // The character id is read before the null check, so it is read even when there is no inner
      // calculation.
      var characterId = activityParameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntries.CharacterId);
      if (InnerCalculation == null)
        return;
      // Entities without a gameplay-properties component never match.
      foreach (var entity in activityParameters.EntitySystem.Query(e =>
      {
        GameplayPropertiesComponent gameplayProperties;
        return e.TryGetComponent(out gameplayProperties) && gameplayProperties.CharacterId == characterId;
      }))
      {
        // Each match gets fresh entity parameters that wrap the entity and the shared activity
        // parameters.
        InnerCalculation.ApplyTo(new EntityCalculationParameters(entity, activityParameters));
      }
    }

    public override IEnumerable<string> RequiredContextEntries
    {
      get { return new string[] { ContextEntries.CharacterId }; }
    }

    public IEntityCalculation InnerCalculation { get; set; }

    /// <summary>
    /// Growth works like this: after Add(a) the inner calculation is a. After Add(b) it is a new
    /// combined calculation holding a and b. Add(c) then appends c to that same combined
    /// calculation. An inner calculation that is already combined is appended to, not wrapped.
    /// </summary>
    public void Add(IEntityCalculation calculation)
    {
      var combinedCalculation = InnerCalculation as CombinedEntityCalculation;
      if (combinedCalculation != null)
      {
        combinedCalculation.Add(calculation);
      }
      else if (InnerCalculation != null)
      {
        var newCombinedCalculation = new CombinedEntityCalculation();
        newCombinedCalculation.Add(InnerCalculation);
        newCombinedCalculation.Add(calculation);

        InnerCalculation = newCombinedCalculation;
      }
      else
      {
        InnerCalculation = calculation;
      }
    }

    IEnumerator<IRequiredContextEntries> IEnumerable<IRequiredContextEntries>.GetEnumerator()
    {
      return InnerCalculation.DetermineRequiredContextEntries();
    }

    /// <summary>
    /// The non-generic enumerator forwards to the generic one, so both yield the inner
    /// calculation's entries.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
      return ((IEnumerable<IRequiredContextEntries>)this).GetEnumerator();
    }
  }
}
