/*
 * Declares a tutorial window panel that takes a tutorial dialog view model and a dispose callback.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.Common;

namespace RENSAREN.Client.Interfaces.UserInterface.TutorialWindowPanel
{
    public interface ITutorialWindowPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(ITutorialDialogViewModel tutorial, Action dispose);
    }
}
