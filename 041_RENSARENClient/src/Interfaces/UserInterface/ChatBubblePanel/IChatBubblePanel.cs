/*
 * Panel contract configured through SetData with a single ChatMessage, a float bubble timeout and
 * a UI context.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ChatBubblePanel
{
	public interface IChatBubblePanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(ChatMessage chatMessage, float chatBubbleTimeout, IUIContext uiContext);
	}
}
