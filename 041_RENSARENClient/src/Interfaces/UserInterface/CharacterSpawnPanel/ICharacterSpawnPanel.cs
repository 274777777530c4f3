/*
 * Panel contract that receives the spawn selection as an observable view model, so the selected
 * entry can change, plus a showSkillDescriptions ObservableBool and a UI context.
 */
using RENSAREN.Client.Interfaces.ViewModels;
using Dalvevio.Unity.NGUI.DataBinding;
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.CharacterSpawnPanel
{
    public interface ICharacterSpawnPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IObservableValue<ISpawnSelectionViewModel> spawnSelection, ObservableBool showSkillDescriptions, IUIContext uiContext);
    }
}
