/*
 * Sphere area selection centred on the end cell of the source's trajectory. It uses a
 * TrueCondition relationship check, so targets of any relationship qualify.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
	public class SphereAreaTrajectoryEndCellPositiontSelectionAny : AnSphereAreaTargetSelection
	{
		public override Calculations.Parts.ACalculationExpression<Vector3D, ICalculationParameters> PositionProvider { get; set; } = new EndCellPositionExpression();

		public SphereAreaTrajectoryEndCellPositiontSelectionAny() : base(new TrueCondition())
		{
		}
	}
}
