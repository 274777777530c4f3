using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using global::RENSAREN.Core.Compatibility.TextProcessing;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
	/// <summary>
	/// This is the appliance for operations on-demand, you can update the localization parameters without destroying the tooltip and provide the updated replacements here.
	/// </summary>
	public interface IDynamicTooltipInformationCollector : ITextValueReplacements
	{
		/// <summary>
		/// Replaces the tooltip's text replacements in place instead of rebuilding the tooltip.
		/// </summary>
		void Update( ITooltipCollectorParameters tooltipParamters );
	}
}
