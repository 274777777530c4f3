/*
 * Panel contract set with a mission view model and an ObservableBool named userRequestedShow.
 * Unlike the active character panel, it takes no UI context.
 */
using RENSAREN.Client.Interfaces.ViewModels;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.CharacterSheetPanel
{
    public interface ICharacterSheetPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IMissionViewModel viewModel, ObservableBool userRequestedShow);
    }
}
