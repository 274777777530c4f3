/*
 * Declares a panel contract exposing one logic button on top of the shared panel base and validity
 * interfaces.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.ConversationButtonPanel
{
	public interface IConversationButtonPanel : IUserInterfaceBase, IValidProvider
	{
		ILogicButton Button { get; }
	}
}
