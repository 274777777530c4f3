/*
 * Panel contract that takes one conversation item, brought in through a static using of
 * ConversationData, together with a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using static RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.CharacterLeftPanel
{
	public interface ICharacterLeftPanel : IUserInterfaceBase, IValidProvider, IDisposable
	{
		void SetData(ConversationItem entry, IUIContext uiContext);
	}
}
