/*
 * Declares a dialog panel for choosing a match reward, set up from the reward screen state, a next
 * callback and a logic root.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;

namespace RENSAREN.Client.Interfaces.UserInterface.SelectMatchRewardDialogPanel
{
    public interface ISelectMatchRewardDialogPanel : IUserInterfaceBase, IValidProvider
    {
        void SetData(IRewardScreenStateViewModel rewardScreenState, Action next, ILogicRoot logicRoot);
    }
}
