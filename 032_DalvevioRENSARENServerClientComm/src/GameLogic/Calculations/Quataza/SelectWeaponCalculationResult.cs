using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Equip weapon calculation result.
    /// </summary>
    public class SelectWeaponCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectWeaponCalculationResult"/> class.
        /// </summary>
        public SelectWeaponCalculationResult(Entity source) : base(source)
        {
        }

        /// <summary>
        /// Applies the logic state changes.
        /// </summary>
        /// <param name="entitySystem">The entity system.</param>
        /// <param name="gameworldInstance">The gameworld instance.</param>
        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Selecting a weapon changes no logic state here. The result only reads the current
            // selection when it builds the visualization.
            return LogicStateResult.Continue;
        }

        /// <summary>
        /// Creates the visualization item.
        /// </summary>
        /// <returns>
        /// A visualization item based on this calculation result.
        /// </returns>
        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // This throws if the target lacks a CurrentSelectedItemComponent. A null Entity, for
            // example after a deselect, is passed on as it is.
            var item = Target.GetComponent<CurrentSelectedItemComponent>().Entity;
            return visualizationItemFactory.CreateWeaponSwitchVisualizationItem(Target, item);
        }
    }
}
