/*
 * Panel contract filled with champion name data, a triggerable element from the core trigger
 * namespace, and a UI context.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.ChampionNamePanel
{
    public interface IChampionNamePanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(ChampionNameData data, Core.Compability.Interfaces.Trigger.ITriggerableElement triggerableElement, IUIContext uiContext);
    }
}
