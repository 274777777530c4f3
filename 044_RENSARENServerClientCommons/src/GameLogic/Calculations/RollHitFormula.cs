using System;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Attributes;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	[Obsolete("RENSAREN Legacy code")]
	public partial class RollHitFormula : ICalculation<ActivityParameters>
	{
	}
}
