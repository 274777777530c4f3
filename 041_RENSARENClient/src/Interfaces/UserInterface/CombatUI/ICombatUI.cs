/*
 * Scene-level combat contract that can also spawn floating text and reports the used turn time as
 * an int count of milliseconds.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.Visualization;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatUI
{
    public interface ICombatUI : IUserInterfaceScene, IDisposable, IFloatingTextSpawner
    {
        int GetUsedTurnTimeInMilliseconds();
    }
}
