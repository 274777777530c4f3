/*
 * Result of a game-logic calculation, used in two separate steps: applying its state changes to
 * the entity system and gameworld, which yields a LogicStateResult, and building a visualization
 * item from a supplied factory.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ICalculationResult
    {
        LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance);

        IVisualizationItem CreateVisualizationItem( IVisualizationItemFactory visualizationItemFactory );
    }
}
