/*
 * Writes a debug warning during visualization. The shared-entity calculation builds a result for
 * the entity it is given and prefixes its configured message with the trigger context's text
 * reference. The result puts off the actual log call until its visualization item runs.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class DebugLogCalculationResult : ACalculationResult
	{
		private readonly string mMessage;

		public DebugLogCalculationResult( Entity target, string message ) : base( target )
		{
			mMessage = message;
		}

		public override IVisualizationItem CreateVisualizationItem( IVisualizationItemFactory visualizationItemFactory )
		{
			// The lambda is wrapped, not called, so nothing is logged unless the returned
			// visualization item is executed.
			return new ActionAsVisualizationItem( () =>
			{
				Logger.Debug.Warning( $"DebugLogCalculationResult for {Target}: {mMessage}" );
			} );
		}
	}

	public class DebugLogContextCalculation : ASharedEntityCalculation
	{
		/// <summary>
		/// Declares the text reference as the one required context entry. The FullSerializer
		/// fsIgnore attribute keeps this fixed list out of serialized data.
		/// </summary>
		[fsIgnore]
		public override IEnumerable<string> RequiredContextEntries { get; } = new string[]{ContextEntries.TextReference};

		[UsedImplicitly]
		public DebugLogContextCalculation() {}

		public string Message { get; set; }

		protected override ICalculationResult GenerateCalculationResult( ICalculationParameters calculationParameters, Entity entity )
		{
			// For example, context text "door" and Message "opened" give the logged message
			// "(door) opened".
			var text = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString( ContextEntries.TextReference );
			return new DebugLogCalculationResult( entity, $"({text}) {Message}" );
		}
	}
}
