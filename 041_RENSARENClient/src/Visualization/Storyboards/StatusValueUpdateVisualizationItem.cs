/*
 * Applies one status value modification to every IVisualStateComponent of an entity when executed.
 * An entity with no such component is left unchanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Mission.State;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class StatusValueUpdateVisualizationItem : AVisualizationItem
    {
        private readonly Entity mEntity;
        private readonly StatusValueModification mModification;

        public StatusValueUpdateVisualizationItem(Entity entity, StatusValueModification modification)
        {
            mEntity = entity;
            mModification = modification;
        }

        public override void Execute()
        {
            // Each matching component receives the same modification object, in the order
            // GetComponents returns them.
            foreach (var component in mEntity.GetComponents<IVisualStateComponent>()) {
                component.ApplyStatusValueChange(mModification);
            }
        }

        /// <summary>
        /// Gives the entity and the modification in one readable string.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(StatusValueUpdateVisualizationItem)}(entity: {mEntity}, modification: {mModification})";
        }
    }
}
