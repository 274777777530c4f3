/*
 * Turns a click into a world-map interaction. If the active skill is self-targeted, the active
 * entity's own visual entity is used wherever the click landed. Otherwise the screen position is
 * converted, and the entity under the pointer, or else its graph node, goes to the selection.
 * Clicks off the world map do nothing.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Selection;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.Visualization.Picker
{
	public class WorldMapGridPicker : IGridPicker
	{
		private IMousePositionConverter mMousePositionConverter;

		private ISelection mSelection;

		public WorldMapGridPicker(IMousePositionConverter mousePositionConverter, ISelection selection)
		{
			mSelection = selection;
			mMousePositionConverter = mousePositionConverter;
		}

		public void PickAt(Vector2D position)
		{
			if (mSelection.ActiveEntity?.ActiveSkill.Skill != null && mSelection.ActiveEntity.ActiveSkill.Skill.Activity.IsSelfTargetedActivity())
			{
				mSelection.InteractWith(mSelection.ActiveEntity.VisualEntity);
				return;
			}
			// Converted with UI blocking enabled.
			PointerPosition pointerPosition = mMousePositionConverter.Convert(position, true);
			if (pointerPosition.IsOnWorldMap)
			{
				if (pointerPosition.VisualEntity != null)
				{
					mSelection.InteractWith(pointerPosition.VisualEntity);
				}
				else
				{
					mSelection.InteractWith(pointerPosition.GraphNode);
				}
			}
		}
	}
}
