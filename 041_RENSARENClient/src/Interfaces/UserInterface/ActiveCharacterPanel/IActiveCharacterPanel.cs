/*
 * Panel contract bound to a mission view model and an observable bool named
 * showSkillDescriptions1, plus a UI context. The bool is passed as a shared observable rather than
 * a fixed value.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.ActiveCharacterPanel
{
    public interface IActiveCharacterPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IMissionViewModel missionViewModel, IObservableVariable<bool> showSkillDescriptions1, IUIContext uiContext);
    }
}
