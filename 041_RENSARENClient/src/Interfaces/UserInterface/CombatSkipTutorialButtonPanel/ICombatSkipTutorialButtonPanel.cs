/*
 * Panel contract that receives the reactive tutorial system, a mission view model, the logic root
 * and a UI context in one SetData call.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatSkipTutorialButtonPanel
{
    public interface ICombatSkipTutorialButtonPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(Tutorial.IReactiveTutorialSystem reactiveTutorialSystem, IMissionViewModel missionViewModel, ILogicRoot logicRoot, IUIContext uiContext);
    }
}
