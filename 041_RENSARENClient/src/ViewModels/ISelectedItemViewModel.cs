/*
 * Exposes the selected item and a decoy item as observable entities, along with ammunition counts,
 * a cycle flag, and an observable target list with a TargetsUpdated flag. UpdateSelectedItem,
 * UpdateWeapons and SetDecoyItem change this state. GetTargetResult and IsNewSuccessfullTarget
 * answer questions about a single visual entity.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client.ViewModels
{
    public interface ISelectedItemViewModel : IDisposable, IScreenshotModeAware
    {
        IObservableValue<Entity> CurrentItem { get; }
        IObservableValue<Entity> CurrentDecoyItem { get; }
        IObservableValue<int> AvailableAmmoInInventory { get; }
        IObservableValue<int> MaxAmmo { get; }
        IObservableValue<int> CurrentAmmo { get; }
        IObservableValue<bool> CanCycle { get; }
        IObservableCollection<Entity> Targets { get; }
        IObservableValue<bool> TargetsUpdated { get; }

        ActivityEvaluationResult GetTargetResult(IGenericVisualEntity entity);
        void UpdateSelectedItem();
        void UpdateWeapons();
        void SetDecoyItem(Entity item);
        bool IsNewSuccessfullTarget(IGenericVisualEntity visualEntity);
    }
}
