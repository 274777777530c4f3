/*
 * Builds an alert result for one entity. It translates the configured LocalizationId and fills in
 * the source's translated name where a placeholder appears, so the result carries finished display
 * text rather than a key.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.AI {
    public class StartAlertCalculation : ASharedEntityCalculation {
        public string LocalizationId { get; set; }

        [UsedImplicitly]
        public StartAlertCalculation() {

        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {
            var text = LocalizationManager.Translate(LocalizationId);

            // The name is looked up and translated only when the translated text contains the
            // placeholder. Every occurrence is then replaced, so "<mercname> spotted <mercname>"
            // gets the name twice.
            if (text.Contains("<mercname>"))
            {
                text = text.Replace("<mercname>", LocalizationManager.Translate(calculationParameters.Source.GetName()));
            }

            return new StartAlertCalculationResult(entity, text);
        }
    }
}
