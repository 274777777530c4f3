/*
 * A mission-end screen state that hands the scene logic and continue action to its base state;
 * Show runs the base Show only while IsShown is false, and its other members add no behaviour of
 * their own.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScene;

namespace RENSAREN.Client.UserInterface.MissionEndScreen
{
    internal class AetherShellScreenState : AMissionEndScreenState
    {
        public AetherShellScreenState(IMissionEndScene missionEndSceneLogic, Action continueAction) : base(missionEndSceneLogic, continueAction)
        {
        }

        public override void Show()
        {
            if (IsShown)
            {
                return;
            }
            base.Show();
            IsShown = true;
        }

        public override void Hide()
        {
        }

        public override void Dispose()
        {
        }

        public void Push(ulong id)
        {
        }
    }
}
