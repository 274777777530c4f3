/*
 * An agent stats element that shows text, with lock, restore and disposal from its base.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface
{
    public interface IAgentStatsUserInterface : IUserInterfaceElement , IUserInterfaceBase
    {
        void DisplayText(string text);
    }
}
