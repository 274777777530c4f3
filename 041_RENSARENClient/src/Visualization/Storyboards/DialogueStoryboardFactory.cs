/*
 * Builds the visualization for a dialogue line: a queue that may first move the camera to the
 * speaker and then plays the dialogue. CreateStoryboard stores the scene and context in fields
 * before calling CreateDialogue, which reads them, so the factory holds per-call state and this
 * order matters. CanRespond decides whether the local player may answer, and its result is passed
 * to the dialogue system.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Visualization.Items;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards {
    public class DialogueStoryboardFactory {
        /// <summary>
        /// This initial context is replaced on every CreateStoryboard call.
        /// </summary>
        private DialogueVisualizationContext mContext = new DialogueVisualizationContext();

        private IDialogueSystem mDialogueSystem;
        private IScene mScene;

        public IVisualizationItem CreateStoryboard(IScene scene, DialogueVisualizationContext context) {
            mContext = context;
            mScene = scene;
            mDialogueSystem = context.GameworldInstance.MetaSystemsContext.DialogueSystem;

            VisualizationQueue visualization = new VisualizationQueue();

            var dialogue = CreateDialogue();
            // The camera moves to the source only for dialogues that pause gameplay. It uses the
            // default border, a non-interruptible move and an early-exit distance of 1.
            if(dialogue != null && dialogue.PauseGameplayUntilCompleted) {
                visualization.Add(new CameraMoveToTargetVisualizationItem(scene.MainCamera, scene.VisualEntityRegistry, context.Source, null, false, 1f));
            }

            visualization.Add(new DialogueVisualizationItem(dialogue, context, mScene.Selection));

            return visualization;
        }

        public static bool CanRespond(DialogueVisualizationContext context, ISelection selection) {
            // In single player, or when there is no source, the local player can always respond.
            // In multiplayer, lines from the environment entity can be answered only by the host,
            // and lines from other sources only by whoever controls that source.
            if(context.MultiplayerManager.IsMultiplayerGame && context.Source != null) {
                if(context.Source == context.GameworldInstance.EnvironmentEntity) {
                    return context.MultiplayerManager.IsHost;
                }

                return selection.IsControlledByMyPlayer(context.Source);
            }

            return true;
        }

        private IDialogue CreateDialogue() {
            bool canRespond = CanRespond(mContext, mScene.Selection);

            IDialogue dialogue = null;
            // With a source or a target, the conversation is bound to them and to the source
            // position. With neither, only the text reference and the text parameter are used.
            if(mContext.Source != null || mContext.Target != null) {
                dialogue = mDialogueSystem.CreateConversation(mContext.GameworldInstance,
                                                              mContext.Source,
                                                              mContext.SourcePosition,
                                                              mContext.Target,
                                                              mContext.TextReference,
                                                              canRespond,
                                                              null,
                                                              mContext.TextParameter);
            } else {
                dialogue = mDialogueSystem.CreateConversation(mContext.GameworldInstance, mContext.TextReference, canRespond, null, mContext.TextParameter);
            }

            return dialogue;
        }
    }
}
