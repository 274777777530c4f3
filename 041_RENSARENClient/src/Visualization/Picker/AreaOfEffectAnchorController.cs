/*
 * Tracks the anchor cell of an area-of-effect skill while the player drags it across the grid.
 * SelectSkill sets the starting cell from the initializer, syncs and enables the drag controller,
 * and announces the skill. Each cell change moves the anchor and each drag end re-announces it.
 * Every announcement goes through EnterAreaOfEffectSkillMessage, carrying the stored entity, skill
 * and anchor.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
	using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
	public class AreaOfEffectAnchorController : IAreaOfEffectAnchorController
	{
		public IntVector2D AnchorPosition { get; private set; }

		private readonly ICellDragController mCellDragController;
		private readonly IAreaOfEffectAnchorInitializer mInitializer;
		
		private IVisualEntity mActiveEntity;
		private RuntimeSkillData mActiveSkill;

		public AreaOfEffectAnchorController(ICellDragController cellDragController, IAreaOfEffectAnchorInitializer initializer)
		{
			mCellDragController = cellDragController;
			mInitializer = initializer;

			// Subscribed for the whole lifetime of this object. Dispose removes both handlers and
			// also disposes the drag controller, which this class therefore owns.
			mCellDragController.OnCellPositionChanged += HandleCellPositionChanged;
			mCellDragController.OnDragEnd += HandleDragEnd;
		}

		public void SelectSkill(IVisualEntity activeEntity, RuntimeSkillData activeSkill)
		{
			mActiveEntity = activeEntity;
			mActiveSkill = activeSkill;

			AnchorPosition = mInitializer.GetPosition(activeEntity, activeSkill);
			mCellDragController.UpdateCellPosition(AnchorPosition);
			mCellDragController.Enabled = true;

			SendMessage();
		}

		public void DeselectSkill()
		{
			// Only dragging is turned off; the stored entity, skill and anchor stay as they were.
			mCellDragController.Enabled = false;
		}

		private void HandleCellPositionChanged(object sender, GridCellEventArgs @event)
		{
			AnchorPosition = @event.GridPosition;
			SendMessage();
		}

		private void HandleDragEnd(object sender, EventArgs e)
		{
			SendMessage();
		}

		private void SendMessage()
		{
			MissionInstance.Messaging.SendMessage(new EnterAreaOfEffectSkillMessage(mActiveEntity, mActiveSkill, AnchorPosition));
		}

		public void Dispose()
		{
			mCellDragController.OnCellPositionChanged -= HandleCellPositionChanged;
			mCellDragController.OnDragEnd -= HandleDragEnd;
			mCellDragController.Dispose();
		}
	}
}
