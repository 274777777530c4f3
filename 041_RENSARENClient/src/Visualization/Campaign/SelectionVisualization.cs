using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;

namespace RENSAREN.Client.Visualization.Campaign
{
	/// <summary>
	/// What a campaign mission shows for the active entity and its skill (the online client's
	/// visualization of the same name stands in RENSAREN.Client.Visualization.Picker): the skill's
	/// targets and the movement range, as far as the skill's visualization flags ask for them.
	/// </summary>
	public class SelectionVisualization : ISelectionVisualization
	{
		private readonly IAvailableSkillTargetVisualization mAvailableSkillTargetVisualization;
		private readonly IMovementRangeVisualization mMovementRangeVisualization;
		private readonly IActiveEntity mActiveEntity;
		private IGenericVisualEntity mShownEntity;
		private SkillDefinition mShownSkill;
		private int mShownSkillConfiguration;

		public SelectionVisualization(IAvailableSkillTargetVisualization availableSkillTargetVisualization,
			IMovementRangeVisualization movementRangeVisualization, IActiveEntity activeEntity)
		{
			mAvailableSkillTargetVisualization = availableSkillTargetVisualization;
			mMovementRangeVisualization = movementRangeVisualization;
			mActiveEntity = activeEntity;
		}

		public bool InScreenshotMode { get; private set; }

		/// <summary>
		/// Redraws only for another entity, skill or skill configuration than shown, unless forced;
		/// nothing is shown in screenshot mode or without an active entity and skill.
		/// </summary>
		public void Update(bool forceUpdate = false)
		{
			var visualEntity = mActiveEntity.VisualEntity;
			var activeSkill = mActiveEntity.ActiveSkill;
			var skill = activeSkill.Skill;
			if (!forceUpdate && visualEntity == mShownEntity && skill == mShownSkill && activeSkill.SkillConfigurationIndex == mShownSkillConfiguration)
				return;

			Hide();
			if (InScreenshotMode || visualEntity == null || skill == null)
				return;

			mShownEntity = visualEntity;
			mShownSkill = skill;
			mShownSkillConfiguration = activeSkill.SkillConfigurationIndex;
			var visualizationFlags = skill.Activity.VisualizationFlags;
			if (visualizationFlags.ShowTargets)
				mAvailableSkillTargetVisualization.VisualizeAvailableTargets(visualEntity, activeSkill);

			mMovementRangeVisualization.VisualizeReachableCells(visualEntity, visualizationFlags.ShowMovementRange, activeSkill.SkillConfigurationIndex, skill.Id);
		}

		public void Hide()
		{
			mShownEntity = null;
			mShownSkill = null;
			mAvailableSkillTargetVisualization.TurnOff();
			mMovementRangeVisualization.TurnOff();
		}

		public void ToggleScreenshotMode()
		{
			InScreenshotMode = !InScreenshotMode;
			Update(true);
		}

		public void Dispose()
		{
			mAvailableSkillTargetVisualization.Dispose();
			mMovementRangeVisualization.Dispose();
		}
	}
}
