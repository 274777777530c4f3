using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Visualization.Picker
{
	/// <summary>
	/// Shows on a map, which cells are reachable by an entity. An API that other classes have to use.
	/// </summary>
	public interface IMovementRangeVisualization : IDisposable
	{
        /// <summary>
        /// skillConfiguration and skillId choose which movement range is shown.
        /// </summary>
        void VisualizeReachableCells( IGenericVisualEntity activeEntity, MovementRangeFlags showMovementRange, int skillConfiguration, int skillId );

        void TurnOff();
	}
}
