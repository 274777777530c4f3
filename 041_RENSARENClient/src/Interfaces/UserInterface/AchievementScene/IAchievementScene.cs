/*
 * Scene-level contract, not a panel, that receives an achievement popup view model through SetData
 * and is disposed by its owner.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.ViewModels;

namespace RENSAREN.Client.Interfaces.UserInterface.AchievementScene
{
    public interface IAchievementScene : IUserInterfaceScene, IDisposable
    {
       void SetData(IAchievementPopupViewModel achievementPopupViewModel);

     }
}
