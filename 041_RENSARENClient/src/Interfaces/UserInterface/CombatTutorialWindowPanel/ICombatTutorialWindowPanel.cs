/*
 * Panel contract set with a tutorial dialog view model and an Action named dispose, which is
 * passed in addition to the panel's own IDisposable.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatTutorialWindowPanel
{
    public interface ICombatTutorialWindowPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(ITutorialDialogViewModel tutorial, Action dispose);
    }
}
