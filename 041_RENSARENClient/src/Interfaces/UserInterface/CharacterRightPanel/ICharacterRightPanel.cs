/*
 * Mirror of the left character panel contract: the same conversation item type and UI context,
 * with the parameter named conversationItem instead of entry.
 */
using static RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.CharacterRightPanel
{
    public interface ICharacterRightPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(ConversationItem conversationItem, IUIContext uiContext);
    }
}
