using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
	/// <summary>
	/// This is the object of needed information for further tooltip information resolving.
	/// This only gets called once upon tooltip creation.
	/// </summary>
	public interface ITooltipRelevantCalculation
	{
		/// <summary>
		/// Called only once, when the tooltip is created; later changes go through the dynamic
		/// collector's Update.
		/// </summary>
		void UpdateTooltipInformations( TooltipCollectorParameters parameters );
	}
}
