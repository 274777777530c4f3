/*
 * Holds the world-map skill buttons and evaluates them against the active entity. Update evaluates
 * each skill and passes the result to its button. That result recolours the button and also
 * decides what GetFirstSuccessfullSkill returns. Order sorts the button objects in the layout,
 * while DeleteSkill and Dispose free the buttons' views and controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using UnityEngine;

namespace RENSAREN.Client.UIController.WorldMapUI.RestingSkills
{
    public class WorldMapSkillbar : IDisposable
    {
        private ISelection mSelection;
        private readonly List<WorldMapSkill> mSkills = new List<WorldMapSkill>();

        public WorldMapSkillbar(ISelection selection)
        {
            mSelection = selection;
        }

        public void Update()
        {
            foreach (var skill in mSkills)
            {
                var skillResult = EvaluateSkill(skill.ViewModel);
                skill.Update(skillResult);
            }
        }

        /// <summary>
        /// Returns the live list, so any change the caller makes affects the bar.
        /// </summary>
        public List<WorldMapSkill> GetAllSkills()
        {
            return mSkills;
        }

        public WorldMapSkill GetFirstSuccessfullSkill()
        {
            return mSkills.FirstOrDefault(p => p.IsSuccessfull);
        }

        public WorldMapSkill GetSkillByDefinition(SkillDefinition skill)
        {
            if (skill == null)
                return null;
            // Matches by definition id rather than by reference. A null definition gives null.
            return mSkills.FirstOrDefault(p => p.Definition.Id == skill.Id);
        }

        public void DeleteSkill(WorldMapSkill skill)
        {
            if (skill == null)
                return;
            skill.Dispose();
            mSkills.Remove(skill);
        }

        public void Add(WorldMapSkill skill)
        {
            mSkills.Add(skill);
        }

        /// <summary>
        /// Moving each skill to the last sibling in ascending Order leaves the hierarchy sorted.
        /// For example, orders 3, 1, 2 are moved as 1, then 2, then 3, and end up in that order.
        /// </summary>
        public void Order()
        {
            foreach (var skill in mSkills.OrderBy(s => s.Definition.Order))
            {
                skill.View.gameObject.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Inventory-owner activities are dry-run across all visible entities with configuration 0.
        /// A null result counts as a logic failure, and any other result is wrapped as a one-entry
        /// target set. All other skills are checked only against base costs and conditions, with
        /// configuration 0 and a fresh ActionCost.
        /// </summary>
        private SkillEvalResult EvaluateSkill(ISkillViewModel skillViewModel)
        {
            if (skillViewModel.SkillDefinition.Activity.IsInventoryOwnerActivity())
            {
                var result = mSelection.ActiveEntity.FirstSuccessfullDryRunForAllVisibleEntitiesDetailed(skillViewModel.SkillDefinition.Id, 0);
                if (result == null)
                {
                    return SkillEvalResult.LogicallyFailed;
                }
                var targetResults = new Selection.SkillTargetResults<ISkillViewModel>();
                targetResults.Set(new Dictionary<ISkillViewModel, ActivityEvaluationResult> { { skillViewModel, result } });
                return SkillEvalResult.FromSkillTargetResult(targetResults);
            }
            var activity = skillViewModel.SkillDefinition.Activity;
            return SkillEvalResult.FromBaseCostsAndConditions(mSelection.ActiveEntity.AreBaseCostsAndConditionsAffordable(activity.Cost, activity.Condition, skillViewModel.SkillDefinition.Id, 0, new ActionCost(), null));
        }

        public void Dispose()
        {
            foreach (var skill in mSkills)
            {
                skill.Dispose();
            }
        }
    }
}
