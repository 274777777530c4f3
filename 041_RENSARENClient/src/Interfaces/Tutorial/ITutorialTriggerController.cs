/*
 * Carries the same members as the reactive tutorial system, firing, save point loading, flag
 * checks, receiver setter and cleanup, but as a separate type, so neither can stand in for the
 * other.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

namespace RENSAREN.Client.Interfaces.Tutorial
{
    public interface ITutorialTriggerController : IDisposable, ITriggerableElement
    {
        void Cleanup();
        void Fire(ulong triggerId, object contex);
        void Load(ulong savePointId);
        void Load(ulong savePointId, System.Action onFinishedCallback);
        void Set(IMissionTutorialActionReceiver missionTutorialActionReceiver);
        bool HasSavepointFlag(TutorialTriggerFlag flag);
    }
}
