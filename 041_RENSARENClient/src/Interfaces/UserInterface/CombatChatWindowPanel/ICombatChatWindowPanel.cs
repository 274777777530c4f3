/*
 * Panel contract set with a mission view model, two callbacks for adding further panels, a chat
 * channel view model and a UI context. One callback takes an anchor wrapper; the other anchors to
 * a Unity GameObject at a Vector3.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using System;

namespace RENSAREN.Client.Interfaces.UserInterface.CombatChatWindowPanel
{
    public interface ICombatChatWindowPanel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IMissionViewModel missionViewModel,
            Action<IUserInterfaceBase, IAnchorWrapper> addPanelCallback,
            Action<IUserInterfaceBase, UnityEngine.GameObject, UnityEngine.Vector3> add3DAnchoredPanelCallback,
            IChatChannelViewModel chatChannelViewModel,
            IUIContext uiContext);
    }
}
