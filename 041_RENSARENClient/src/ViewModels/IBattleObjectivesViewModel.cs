/*
 * Declares an observable collection of battle objectives, with an Init call and an update that
 * takes a BattleObjectiveStateComponent.
 */
#region using directives

using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;

#endregion

namespace RENSAREN.Client.ViewModels
{
    public interface IBattleObjectivesViewModel : IDisposable
    {
        IObservableCollection<BattleObjective> Objectives { get; }

        void Init();
        void UpdateCurrentState(BattleObjectiveStateComponent component);
    }
}
