/*
 * Calculation that closes the options menu for each iterated entity. It publishes an options-menu
 * event with Open set to false.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
  public class CloseOptionsMenuCalcuation : ASharedEntityCalculation
  {
    [UsedImplicitly]
    public CloseOptionsMenuCalcuation()
    {
    }

    protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
    {
      return new CloseOptionsMenuCalcuationResult(entity);
    }
  }

  public class CloseOptionsMenuCalcuationResult : ACalculationResult
  {
    public CloseOptionsMenuCalcuationResult(Entity target) : base(target)
    {
    }

    public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
    {
      // The publisher is disposed at the end of the using block, right after the single event is
      // published.
      using (var eventPublisher = new EventPublisher(gameworldInstance.MetaSystemsContext.EventSystem))
      {
        var optionsMenuEvent = new OptionsMenuEvent()
        {
          Target = Target,
          Open = false
        };

        eventPublisher.PublishEvent(optionsMenuEvent);
      }

      // Returns Continue directly without calling the base implementation.
      return ControlFlowResult.Continue;
    }
  }
}
