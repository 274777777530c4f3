/*
 * Declares a faction tab panel contract that exposes its Toggle as a logic checkbox with only a
 * getter.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.FactionTabPanel
{
	public interface IFactionTabPanel : IUserInterfaceBase, IValidProvider
	{
		ILogicCheckbox Toggle { get; }
	}
}
