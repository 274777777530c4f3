/*
 * Tracks which visual entity is the current target for either the active skill or the selected
 * item skill, as chosen by the target mode. Each skill change, and each mode change, rebuilds a
 * TargetsData snapshot and raises OnTargetsUpdated. Skill updates only refresh the result for the
 * current target. Cycling, default and first-target selection all walk the successful results in
 * sorted order. Setting a target first pushes that target's evaluation into the active skill, then
 * notifies CurrentTarget. Dispose undoes the four subscriptions made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.Selection
{
public class Targets : ITargets
{
	public class TargetsUpdatedEventArgs : EventArgs
	{
		public TargetMode Mode;
		public SkillDefinition Skill;
	}

	private readonly ISkillSystem mSkillSystem;
	private readonly IActiveSkill mActiveSkill;
	private readonly ISelectedItemSkill mSelectedItemSkill;
	private readonly TargetsData mData = new TargetsData();

	protected ObservableVariable<TargetMode> mTargetMode = new ObservableVariable<TargetMode>();
	private static readonly SkillTargetResults<IGenericVisualEntity> sEmptyResults = new SkillTargetResults<IGenericVisualEntity>();

	public Targets(IActiveSkill activeSkill, ISelectedItemSkill selectedItemSkill, ISelectedTarget activeTarget, ISkillSystem skillSystem)
	{
		CurrentTarget = activeTarget;
		mSkillSystem = skillSystem;
		mActiveSkill = activeSkill;
		mSelectedItemSkill = selectedItemSkill;

		// An update to the active skill only refreshes the current target's result. A change of
		// either skill, or a new item-skill result, rebuilds the target data for the current mode.
		mActiveSkill.OnActiveSkillUpdated += OnActiveSkillUpdated;
		mActiveSkill.OnActiveSkillChanged += OnSkillChanged;
		mSelectedItemSkill.OnSelectedItemSkillChanged += OnSkillChanged;
		mSelectedItemSkill.OnResultChanged += OnSkillChanged;
	}

	public ISelectedTarget CurrentTarget { get; }

	public ObservableVariable<TargetMode> CurrentTargetMode => mTargetMode;

	public event EventHandler OnTargetsUpdated;

	public void SetCurrentTarget(IGenericVisualEntity newTarget)
	{
		// The same non-null target is ignored. Null always goes through, so clearing the target
		// always resets the active skill's result.
		if (newTarget != CurrentTarget.VisualEntity
		 || newTarget == null)
		{
			UpdateCurrentTargetResult(newTarget);
			CurrentTarget.SetTarget(newTarget);
		}
	}

	public IGenericVisualEntity GetNext()
	{
		return GetTarget((orderedByCth, index) =>
		{
			// Wraps forward: with 3 results, index 2 becomes 0.
			index = (index + 1) % orderedByCth.Count();
			return index;
		});
	}

	public IGenericVisualEntity GetPrevious()
	{
		return GetTarget((orderedByCth, index) =>
		{
			// Wraps backward: with 3 results, index 0 becomes 2.
			index--;
			if (index < 0)
			{
				index = orderedByCth.Count() - 1;
			}
			return index;
		});
	}

	/// <summary>
	/// Position/AoE skills never get an entity target. Other skills get the first sorted successful
	/// target, or null when there is none.
	/// </summary>
	public void SetDefaultTarget()
	{
		if (mSkillSystem.SkillIsPositionOrAoE(mData.Definition))
		{
			SetCurrentTarget(null);
			return;
		}
		if (OrderedSuccessfullResults.Any())
		{
			var selection = OrderedSuccessfullResults.First();
			SetCurrentTarget(selection.Key);
		}
		else
		{
			SetCurrentTarget(null);
		}
	}

	/// <summary>
	/// The observable mode is set before the data is rebuilt, so listeners on either one see the
	/// new mode.
	/// </summary>
	public void SetMode(TargetMode mode)
	{
		mTargetMode.Value = mode;
		UpdateData(mode);
	}

	public IEnumerable<KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult>> OrderedSuccessfullResults => mData.OrderedSuccessfullResults;
	public SkillTargetResults<IGenericVisualEntity> Results => mData.Results;

	public IGenericVisualEntity GetFirst()
	{
		if (OrderedSuccessfullResults.Any())
		{
			return OrderedSuccessfullResults.FirstOrDefault().Key;
		}
		return null;
	}

	/// <summary>
	/// For a skill that is not position/AoE, an empty current target falls back to the first sorted
	/// successful target. In every other case the current target is returned unchanged, even if it
	/// is null.
	/// </summary>
	public IGenericVisualEntity TryGetFirstSuccessfullTarget(SkillDefinition skill)
	{
		if (skill == null)
		{
			return null;
		}

		var visualEntity = CurrentTarget.VisualEntity;
		if (visualEntity == null && !mSkillSystem.SkillIsPositionOrAoE(skill))
		{
			var firstSuccessfullTarget = GetFirst();
			if (firstSuccessfullTarget != null)
			{
				return firstSuccessfullTarget;
			}
		}
		return visualEntity;
	}

	/// <summary>
	/// If the current target is among the successful results, the new index comes from its place in
	/// the sorted list. Otherwise the first sorted target is returned. Position/AoE skills always
	/// yield null.
	/// </summary>
	private IGenericVisualEntity GetTarget(Func<IEnumerable<KeyValuePair<IGenericVisualEntity, ActivityEvaluationResult>>, int, int> calcNewIndex)
	{
		if (mSkillSystem.SkillIsPositionOrAoE(mData.Definition))
		{
			return null;
		}

		var availableTargets = mData.Results.Successful;
		if (OrderedSuccessfullResults.Any())
		{
			var index = 0;
			if (CurrentTarget.VisualEntity != null && availableTargets.ContainsKey(CurrentTarget.VisualEntity))
			{
				index = OrderedSuccessfullResults.IndexOf(p => p.Key == CurrentTarget.VisualEntity);
				index = calcNewIndex(OrderedSuccessfullResults, index);
			}
			return OrderedSuccessfullResults.ElementAt(index).Key;
		}

		return null;
	}

	private void OnSkillChanged(object sender, EventArgs e)
	{
		UpdateData(mTargetMode.Value);
	}

	private void OnActiveSkillUpdated(object sender, EventArgs e)
	{
		UpdateCurrentTargetResult(CurrentTarget.VisualEntity);
	}

	public bool HasSuccessfullTargetResults(IGenericVisualEntity target)
	{
		if (target == null)
		{
			return false;
		}
		return HasSuccessfullTargetResults(target.Entity);
	}

	/// <summary>
	/// Always checks the active skill's successful targets, whatever the current target mode is.
	/// </summary>
	public bool HasSuccessfullTargetResults(Entity target)
	{
		if (target == null || mActiveSkill == null)
		{
			return false;
		}
		return mActiveSkill.SuccessfullTargets.Any(p => p.Key.Entity == target);
	}

	/// <summary>
	/// The result is null when the target is null, when the dictionary is null, or when the target
	/// is not listed. The active skill gets the result before CurrentTarget notifies its listeners,
	/// so handlers read the new value.
	/// </summary>
	private void UpdateCurrentTargetResult(IGenericVisualEntity target)
	{
		var availableTargets = mActiveSkill.SuccessfullTargets;
		ActivityEvaluationResult targetPreview = null;
		if (target != null && availableTargets != null)
		{
			availableTargets.TryGetValue(target, out targetPreview);
		}
		mActiveSkill.SetActiveTargetResult(targetPreview);
		CurrentTarget.OnResultChanged();
	}

	private void InvokeOnTargetsUpdated(EventArgs eventArgs)
	{
		OnTargetsUpdated?.Invoke(this, eventArgs);
	}

	/// <summary>
	/// Skill target modes other than the two handled here leave the selection's mode as it is.
	/// </summary>
	public static void SetTargetModeFromSkillTargetMode(SkillDefinition skill, ISelection selection)
	{
		switch (skill.SkillTargetMode)
		{
			case SkillTargetMode.ActiveSkill: selection.SetTargetMode(TargetMode.Active); break;
			case SkillTargetMode.SelectedItemSkill: selection.SetTargetMode(TargetMode.SelectedItem); break;
		}
	}

	private void UpdateData(TargetMode mode)
	{
		SkillTargetResults<IGenericVisualEntity> results;
		SkillDefinition skill;
		switch (mode)
		{
			case TargetMode.Active:
				results = mActiveSkill.TargetResults;
				skill = mActiveSkill.Skill;
				break;
			case TargetMode.SelectedItem:
				results = mSelectedItemSkill.TargetResults;
				skill = mSelectedItemSkill.Skill;
				break;
			// Any other mode clears the data: empty results and a null skill.
			default:
				results = sEmptyResults;
				skill = null;
				break;
		}
		mData.Set(results, skill);
		InvokeOnTargetsUpdated(new TargetsUpdatedEventArgs {Mode = mode, Skill = skill});
	}

	public void Dispose()
	{
		mActiveSkill.OnActiveSkillUpdated -= OnActiveSkillUpdated;
		mActiveSkill.OnActiveSkillChanged -= OnSkillChanged;
		mSelectedItemSkill.OnSelectedItemSkillChanged -= OnSkillChanged;
		mSelectedItemSkill.OnResultChanged -= OnSkillChanged;
	}
}
}
