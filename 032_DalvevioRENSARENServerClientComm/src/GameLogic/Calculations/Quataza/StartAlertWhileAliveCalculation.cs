/*
 * Builds the alert text for the given entity by translating LocalizationId. If the translation
 * contains <mercname>, every occurrence is replaced with the translated name of the calculation
 * source.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class StartAlertWhileAliveCalculation:ASharedEntityCalculation
	{
		[UsedImplicitly]
		public StartAlertWhileAliveCalculation()
		{
		}

		public string LocalizationId { get; set; }

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			var originalLocalization = LocalizationManager.Translate(LocalizationId);
			if (originalLocalization.Contains("<mercname>"))
			{
				// The name comes from the calculation source, not from the entity that receives
				// the alert.
				var name = calculationParameters.Source.GetName();
				var translatedName = LocalizationManager.Translate(name);
				originalLocalization=originalLocalization.Replace("<mercname>", translatedName);
			}
			return new StartAlertWhileAliveCalculationResult(entity, originalLocalization);
		}
	}
}
