/*
 * Turns a click at a screen position into an interaction on the current selection. The target is
 * the active entity itself for self-targeted skills, otherwise the entity or cell under the
 * pointer, or the skill's last mouse evaluation when the click misses the grid.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.Visualization.Picker
{
    public class GridPicker : IGridPicker
    {
        private readonly IMousePositionConverter mMousePositionConverter;
        private readonly ISelection mSelection;

        public GridPicker(IMousePositionConverter mousePositionConverter, ISelection selection)
        {
            mMousePositionConverter = mousePositionConverter;
            mSelection = selection;
        }

        public void PickAt(Vector2D position)
        {
            // ActiveEntity and ActiveSkill are read without null checks, so both must exist when a
            // click arrives.
            var activeSkill = mSelection.ActiveEntity.ActiveSkill;
            if (activeSkill.Skill != null && activeSkill.Skill.Activity.IsSelfTargetedActivity())
            {
                mSelection.InteractWith(mSelection.ActiveEntity.VisualEntity as IVisualEntity);
                return;
            }
            var pointerPosition = mMousePositionConverter.Convert(position, true);
       
            if (pointerPosition.IsOnGrid)
            {
                // An entity under the pointer takes priority over the cell it stands on.
                if (pointerPosition.VisualEntity != null)
                {
                    mSelection.InteractWith(pointerPosition.VisualEntity);
                }
                else
                {
                    mSelection.InteractWith(pointerPosition.CellCoordinate);
                }
            }
            else
            {
                // Off the grid, the last evaluation is reused, with its target entity preferred
                // over its original position; without an earlier evaluation the click does
                // nothing.
                if (activeSkill.LastMousePositionEvaluatorResult != null)
                {
                    if (activeSkill.LastMousePositionEvaluatorResult.Target != null)
                    {
                        mSelection.InteractWith(activeSkill.LastMousePositionEvaluatorResult.Target);
                    }
                    else
                    {
                        mSelection.InteractWith(activeSkill.LastMousePositionEvaluatorResult.OriginalTargetPosition);
                    }
                }
            }
        }
    }
}
