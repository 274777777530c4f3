/*
 * Right-hand counterpart of the left chat bubble panel contract, taking the same conversation item
 * type and UI context in SetData.
 */
using static RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ChatBubbleRightPanel
{
    public interface IChatBubbleRightPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(ConversationItem conversationItem, IUIContext uiContext);
    }
}
