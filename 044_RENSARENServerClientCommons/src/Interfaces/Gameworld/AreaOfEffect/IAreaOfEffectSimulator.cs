/*
 * Declares how an area of effect is simulated from a shape, an anchor cell, the source's position,
 * a target filter and the source agent. The AreaOfEffectSimulationResult it returns is the input
 * that IAreaOfEffectEvaluator applies an effect to.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect
{
	public interface IAreaOfEffectSimulator
	{
		AreaOfEffectSimulationResult SimulateAreaOfEffect(IAreaShape shape,
					                                      IntVector2D anchorGridPosition,
						                                  IPositionComponent sourceGridPosition,
			               		                          ITargetFilter targetFilter,
				                                          IIdentifiableComposite sourceAgent);
	}
}
