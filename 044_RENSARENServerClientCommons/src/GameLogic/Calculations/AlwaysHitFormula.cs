using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Attributes;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public partial class AlwaysHitFormula : ICalculation<ActivityParameters>
	{
	}
}
