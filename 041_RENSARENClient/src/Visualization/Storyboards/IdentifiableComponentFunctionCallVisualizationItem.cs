/*
 * Sends one function call to identifiable components in the scene's registry when the queued step
 * runs. With ignoreTarget set, every registered component receives the call and the target string
 * is not used. Otherwise only the component registered under that target receives it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.UniqueComponentIdentifiers;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class IdentifiableComponentFunctionCallVisualizationItem : AVisualizationItem
    {
        private readonly IIdentifiableComponentFunctionCall mFunctionCall;
        private readonly bool mIgnoreTarget;
        private readonly IScene mScene;
        private readonly string mTarget;

        public IdentifiableComponentFunctionCallVisualizationItem(
            IScene scene,
            string target,
            bool ignoreTarget,
            IIdentifiableComponentFunctionCall functionCall)
        {
            mScene = scene;
            mTarget = target;
            mIgnoreTarget = ignoreTarget;
            mFunctionCall = functionCall;
        }

        public override void Execute()
        {
            if (mIgnoreTarget)
            {
                // The registry is read at execution time, so the broadcast also reaches components
                // registered after this item was constructed.
                foreach (var component in mScene.IdentifiableGameObjectRegistry.Components.Values)
                {
                    component.Execute(mFunctionCall);
                }
            }
            else
            {
                var targetObject = mScene.IdentifiableGameObjectRegistry.Components[mTarget];
                // If the lookup yields null, the call and the target name are logged as an error
                // and nothing is executed.
                if (targetObject != null)
                {
                    targetObject.Execute(mFunctionCall);
                }
                else
                {
                    Logger.Default.Error("Couldn't call {0} on {1} because target doesn't exist!", mFunctionCall, mTarget);
                }
            }
        }
    }
}
