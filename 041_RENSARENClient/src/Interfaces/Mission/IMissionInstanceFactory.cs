/*
 * Builds a mission instance from instance data, chat and UI context, handing it to onMissionReady
 * instead of returning it; the chat channel comes in as a pending promise.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.Interfaces.Mission
{
    public interface IMissionInstanceFactory
    {
        void CreateMissionInstance(MissionInstanceData missionInstanceData, IChatViewModel chatViewModel, IPromise<IChatChannelViewModel> channelPromise, Action<IMissionInstance> onMissionReady, IMissionUserInterfaceContext userInterfaceContext);
    }
}
