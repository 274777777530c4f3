/*
 * Declares the battle view model on top of the mission view model. It has observable collections
 * of all characters, all visual entities and hovered visual entities, a hovering flag, an
 * observable BattleOutcome variable, and an objective-completed flag.
 */
#region Using Directives

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System;

using RENSAREN.Client.Visualization;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;

#endregion

namespace RENSAREN.Client.ViewModels
{
    public interface IBattleViewModel : IMissionViewModel, IVisibilityControllableViewModel, IDisposable
    {
        IObservableCollection<ICharacterViewModel> AllCharacters { get; }

        IObservableCollection<IVisualEntity> AllVisualEntities { get; }

        IObservableCollection<IVisualEntity> HoveredVisualEntities { get; }

        IObservableValue<bool> IsHoveringOverEntity { get; }

        IObservableVariable<BattleOutcome> BattleResult { get; }

        bool IsObjectiveCompleted { get; }
    }
}
