/*
 * Opens the options menu for an entity. The calculation creates a result for the entity it is
 * given, and applying that result publishes an OptionsMenuEvent through the meta systems' event
 * system.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class OpenOptionsMenuCalcuation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public OpenOptionsMenuCalcuation()
        {}

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new OpenOptionsMenuCalcuationResult(entity);
        }
    }

    public class OpenOptionsMenuCalcuationResult : ACalculationResult
    {
        public OpenOptionsMenuCalcuationResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The publisher lives only inside this using block, so PublishEvent is called before
            // the publisher is disposed.
            using (var digitalEventPublisher = new EventPublisher(gameworldInstance.MetaSystemsContext.EventSystem))
            {
                // Open is always true here, so this result never closes the menu.
                var optionsMenuEvent = new OptionsMenuEvent
                {
                    Target = Target,
                    Open = true
                };
                digitalEventPublisher.PublishEvent(optionsMenuEvent);
            }

            return ControlFlowResult.Continue;
        }
    }
}
