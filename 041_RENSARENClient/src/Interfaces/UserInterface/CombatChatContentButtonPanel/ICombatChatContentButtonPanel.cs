/*
 * Panel contract with no setup call. Callers reach it only through its Button property.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatChatContentButtonPanel
{
    public interface ICombatChatContentButtonPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        ILogicButton Button { get; }
    }
}
