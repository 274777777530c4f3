/*
 * Visualization step that pauses until the input action with the given game action id fires. It
 * registers an input delegate, logs the action's name and finishes on the first press.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Input;
using System;

namespace RENSAREN.Client.Visualization
{
    public class WaitForKeyVisualization : AVisualizationItem
    {
        private readonly IInputManager mInputManager;
        private readonly int mGameActionId;
        private Action mCallback;
        private IDisposable mInputActionList;

        public WaitForKeyVisualization(IInputManager inputManager, int gameActionId)
        {
            mInputManager = inputManager;
            mGameActionId = gameActionId;
        }

        public override bool IsAllowedToTimeout()
        {
            return true;
        }

        public override void Execute()
        {
            var inputDelegate = new InputActionDelegate(mGameActionId, data => OnKeyPressed());
            // The disposable registration is kept so the handler can remove itself after the first
            // press.
            mInputActionList = mInputManager.Register(inputDelegate);

            Logger.Default.Info($">> >> >> PAUSING. PRESS {GameLogicIDs.GetShortPropertyName(mGameActionId)} TO CONTINUE << << <<");
            mCallback = GetFinishCallback();
        }

        private void OnKeyPressed()
        {
            Logger.Default.Info($">> >> >> '{GameLogicIDs.GetShortPropertyName(mGameActionId)}' PRESSED. CONTINUING << << <<");
            // The registration is disposed before the callback runs, so one press completes the
            // item once.
            mInputActionList.Dispose();
            mCallback();
        }
    }
}
