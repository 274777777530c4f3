/*
 * Lists the tooltip-relevant calculations this source offers, as an enumerable.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
	public interface ITooltipInformationSource
	{
		IEnumerable< ITooltipRelevantCalculation > TooltipRelevantCalculations { get; }
	}
}
