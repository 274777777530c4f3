/*
 * Sorts skills into observable collections for the UI: valid skills paired with a bool, available
 * skills, skills that failed only on costs, skills that failed on logic, and per-skill view
 * models.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client.ViewModels
{
    public interface ISkillsViewModel : IDisposable, IUpdatableSystem, IScreenshotModeAware
    {
        IObservableCollection<KeyValuePair<SkillDefinition, bool>> ValidSkills { get; }

        IObservableCollection<SkillDefinition> AvailableSkills { get; }
        IObservableCollection<SkillDefinition> CostsOnlyFailedSkills { get; }
        IObservableCollection<SkillDefinition> LogicFailedSkills { get; }
        IObservableCollection<ISkillViewModel> AvailableSkillViewModels { get; }
        IObservableValue<ActionCost> CurrentSkillActionCost { get; }
        IObservableVariable<bool> CTHChanged { get; }
        IObservableVariable<bool> SkillUpdateFinished { get; } 

        /// <summary>
        /// UpdateAvailableSkills and UpdateValidSkills refresh the collections, and GetResult
        /// returns the cost-and-condition evaluation for one definition. SkillUpdateFinished and
        /// CTHChanged are observable variables that consumers can watch.
        /// </summary>
        void UpdateAvailableSkills();
        void UpdateValidSkills();
        void InvokeCTHChangedEvent();

        void UpdateCurrentSkillActionCost(ActionCost actionCost, bool hoveredOverSkill);

        BaseCostsAndConditionsEvaluationResult GetResult(SkillDefinition definition);
    }
}
