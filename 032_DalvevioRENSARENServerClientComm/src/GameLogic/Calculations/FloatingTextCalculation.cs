using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	/// <summary>
	/// calculation for floating texts
	/// and their styles
	/// </summary>
	public class FloatingTextCalculation : ASharedEntityCalculation
	{
		#region properties

		/// <summary>
		/// gets or sets an the floatingtext target
		/// </summary>
		public FloatingTextTarget Target
		{
			get;
			set;
		}

		/// <summary>
		/// gets or sest the more specific style for floating text
		/// </summary>
		public string Style { get; set; } = "Default";

		/// <summary>
		/// a text not used in favor of the localization id, can be used for testing without a localization or simple texts
		/// </summary>
		public string Text
		{
			get;
			set;
		}

		/// <summary>
		/// used to identify the localized resources
		/// </summary>
		public string LocalizationId
		{
			get;
			set;
		}

		/// <summary>
		/// a boolean that indicates that an event should be called
		/// when the floatingText finished
		/// </summary>
		public bool CallbackWaitForFloatingTextFinished
		{
			get;
			set;
		}
		#endregion

		/// <summary>
		/// default constructor
		/// </summary>
		public FloatingTextCalculation()
		{
			Text = string.Empty;
			LocalizationId = string.Empty;
		}


		/// <summary>
		/// A dry run produces no result, so no text is translated and nothing is shown.
		/// </summary>
		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			if (calculationParameters.Usage == ActivityUsage.DryRun)
				return null;

			// A non-empty localization id wins over Text, and the translation overwrites Text on
			// this instance, so later calls keep that translated value.
			if (!string.IsNullOrEmpty(LocalizationId))
			{
				Text = LocalizationManager.Translate(LocalizationId);
			}

			// Both the entity and the target position are passed; the Target value decides which
			// of them the result uses.
			return new FloatingTextCalculationResult(Target, entity, calculationParameters.TargetPosition, Text, Style, CallbackWaitForFloatingTextFinished);
		}
	}
}
