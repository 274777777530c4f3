/*
 * A triggerable, disposable tutorial system that fires triggers by id with a context, loads save
 * points with an optional callback, checks save point flags and takes an action receiver.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.Tutorial;

namespace RENSAREN.Client.Interfaces.Tutorial
{
    public interface IReactiveTutorialSystem : IDisposable, ITriggerableElement
    {
        void Cleanup();
        void Fire(ulong triggerId, object context);
        void Load(ulong savePoint);
        void Load(ulong savePoint, Action onFinishedCallback);
        void Set(IMissionTutorialActionReceiver missionTutorialActionReceiver);
        bool HasSavepointFlag(TutorialTriggerFlag flag);
    }
}
