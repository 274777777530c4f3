/*
 * Panel contract set in one SetData call with an inventory view model, a rotation information
 * transfer object from the shop library, the static game data, an achievement service adapter and
 * a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.AccountNamePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using Dalvevio.Shop.Shared.DataTransferObjects;
using System;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.Interfaces.UserInterface.ContentParadePanel
{
    public interface IContentParadePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IInventoryViewModel inventoryViewModel, RotationInformationDto rotationInformation, IStaticData staticData, IAchievementServiceAdapter achievementServiceAdapter, IUIContext uiContext);
    }
}
