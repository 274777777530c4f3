/*
 * Defines two view models. The first is a squad that is updatable, navigable and disposable, and
 * holds its rebels, available skills, entity, visual agent, and observable deployment and recovery
 * state. The second is a single rebel with its entity, name and portrait path.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.ViewModels.Common;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Timing;

namespace RENSAREN.Client.ViewModels
{
    public interface IRebelSquadViewModel : IDisposable, IUpdatableSystem, INavigableViewModel
    {
        IObservableCollection<IRebelViewModel> RebelViewModels { get; }
        IObservableCollection<SkillDefinition> AvailableSkills { get; }
        Entity RebelSquadEntity { get; }
        IVisualMetaAgentEntity RebelSquadVisualEntity { get; }
        IObservableValue<string> SquadName { get; }
        IObservableValue<bool> IsRecovering { get; }
        IObservableValue<bool> IsDeployed { get; }
        IObservableValue<int> DeploymentTimeLeft { get; }
        IObservableValue<int> RecoveryTimeLeft { get; }
        IObservableValue<string> DeploymentHint { get; }
        IObservableValue<string> IconPath { get; }
    }

    /// <summary>
    /// Unlike the squad, a rebel is not an IUpdatableSystem, so its Update is a plain method that
    /// its owner has to call.
    /// </summary>
    public interface IRebelViewModel : IDisposable
    {
        Entity RebelEntity { get; }
        IObservableValue<string> RebelName { get; }
        IObservableValue<string> RebelPortraitPath { get; }

        void Update();
    }
}
