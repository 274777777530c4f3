namespace RENSAREN.Client.ViewModels
{
    // System
    using System;
    using System.Collections.Generic;
    using System.Linq;

    // Core
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Events;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.Unity.NGUI.DataBinding;

    // Client
    using RENSAREN.UnityCommons.Gameplay;
    using RENSAREN.UnityCommons.ResourceLoading;
    using RENSAREN.UnityCommons.Utilities;
    using IResourceLoader = RENSAREN.UnityCommons.ResourceLoading.IResourceLoader;

    /// <summary>
    /// Binding class of the UI.
    /// </summary>
    public class BattleObjectivesViewModel : IBattleObjectivesViewModel
    {
        /// <summary>
        /// Reference to the EnvironmentEntity.
        /// </summary>
        private readonly Entity mEnvironmentEntity;

        /// <summary>
        /// Collection of the BattleObjectives.
        /// </summary>
        public IObservableCollection<BattleObjective> Objectives { get; }

        /// <summary>
        /// UnityEngine.Resources ResourceLoader instance.
        /// </summary>
        private readonly IResourceLoader mResourceLoader;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="environmentEntity">Reference to the EnvironmentEntity,</param>
        /// <param name="resourceLoader">Instance of the ResourceLoader.</param>
        public BattleObjectivesViewModel(Entity environmentEntity, IResourceLoader resourceLoader)
        {
            mEnvironmentEntity = environmentEntity;
            mResourceLoader = resourceLoader;

            Objectives = new ObservableCollection<BattleObjective>(new List<BattleObjective>());
        }

        /// <summary>
        /// Updates the currentState by triggering the BattleObjective's SetCurrentState(Id) method.
        /// </summary>
        /// <param name="component">Target BattleObjectiveStateComponent.</param>
        public void UpdateCurrentState(BattleObjectiveStateComponent component)
        {
            // Matches by component reference; a component without an objective is ignored.
            var targetObjective = Objectives.FirstOrDefault(p => p.Component == component);
            // Assumes the component already has a current state; a null state throws here.
            targetObjective?.SetCurrentState(component.CurrentState.Id);
        }

        /// <summary>
        /// Initializes the ViewModel by iterating over the BattleObjectiveStateComponents. Executed when this scene type is initialized.
        /// </summary>
        public void Init()
        {
            // Each call adds objectives without clearing the list, so calling Init twice creates
            // duplicate objectives and listeners.
            var components = mEnvironmentEntity.GetComponents<BattleObjectiveStateComponent>();
            var visualGameworldState = mEnvironmentEntity.GetComponent<VisualGameworldStateComponent>();
            foreach (var c in components)
            {
                var objective = new BattleObjective(c, visualGameworldState, mResourceLoader);
                Objectives.Add(objective);
            }
        }

        /// <summary>
        /// Disposes all IDisposable Objectives and clears the collection of BattleObjectives cleanly.
        /// </summary>
        public void Dispose()
        {
            // Objectives are disposed first so they unregister from the gameworld state before the
            // list is emptied.
            Objectives.DisposeAll();
            Objectives.Clear();
        }
    }
}
