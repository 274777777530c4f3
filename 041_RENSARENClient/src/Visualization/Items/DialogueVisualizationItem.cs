/*
 * Plays a dialogue as one visualization step and keeps it in step across players. Execute hooks
 * the dialogue system's answer callbacks and the dialogue's events, then starts the dialogue. The
 * player who may respond gets a dedicated input map while choosing, and other clients replay the
 * answers they receive. The item finishes when the base item is finished and, for pausing
 * dialogues in multiplayer, all players have also caught up; the dialogue system callbacks are
 * then cleared.
 */
using System;
using System.Linq;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using PixelCrushers.DialogueSystem;
using RENSAREN.Client.Multiplayer;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Storyboards;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Input = UnityEngine.Input;

namespace RENSAREN.Client.Visualization.Items
{
    using VisualizationManager = RENSAREN.Client.Visualization.Campaign.VisualizationManager;
    /// <summary>
    /// Plain data supplied by whoever creates the item. The item reads the managers, source, target
    /// and text reference from it, and the same context is passed to the response check that
    /// decides who answers.
    /// </summary>
    public class DialogueVisualizationContext
    {
        public IMultiplayerManager MultiplayerManager;
        public IGameworldInstance GameworldInstance;
        public Entity Source;
        public IntVector2D SourcePosition;
        public Entity Target;
        public string TextReference;
        public string TextParameter;
    }

    public class DialogueVisualizationItem : AVisualizationItem
    {
        /// <summary>
        /// Created only when a pausing dialogue ends in a multiplayer game; while it is null,
        /// finishing depends on the base item alone.
        /// </summary>
        WaitForAllPlayerVisualization mWaitItem;
        Action mFinishCallback;

        private readonly IDialogue mDialogue;

        private readonly DialogueVisualizationContext mContext;

        private readonly IDialogueSystem mDialogueSystem;
        private readonly IGameworldInstance mGameworldInstance;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly ISelection mSelection;
        private readonly VisualizationManager mVisualizationManager;

        InputMapObject mInputMapObject;
        IDisposable mInputDelegates;
        /// <summary>
        /// Lock state of the input map stack, captured before unlocking for answer selection so it
        /// can be restored after a response.
        /// </summary>
        bool mPreviousLockState;

        public DialogueVisualizationItem(IDialogue dialogue, DialogueVisualizationContext context, ISelection selection)
        {
            mContext = context;
            mDialogue = dialogue;
            mDialogueSystem = context.GameworldInstance.MetaSystemsContext.DialogueSystem;
            mGameworldInstance = context.GameworldInstance;
            mMultiplayerManager = context.MultiplayerManager;
            mSelection = selection;
            mVisualizationManager = mSelection.VisualizationManager as VisualizationManager;
        }

        private void OnDisplayAnswer(DialogueAnswer answer)
        {
            // Only clients that cannot respond themselves replay the received answer into the
            // conversation controller; the responding client has already made this choice through
            // its own UI.
            if (!DialogueStoryboardFactory.CanRespond(mContext, mSelection))
            {
                //pick the answers which were send by the other player
                var args = DialogueAnswerNetworkHandler.ToArgs(answer);

                DialogueManager.ConversationController.OnSelectedResponse(args);
            }
        }

        public override bool IsAllowedToTimeout()
        {
            return true;
        }

        /// <summary>
        /// Called repeatedly by the queue; Cleanup runs on each call that returns true.
        /// </summary>
        public override bool IsFinished()
        {
            bool finished = false;
            if (mWaitItem == null)
            {
                finished = base.IsFinished();
            }
            else
            {
                finished = base.IsFinished() && mWaitItem.IsFinished();
            }

            if (finished)
            {
                Cleanup();
            }

            return finished;
        }

        private void Cleanup()
        {
            mDialogueSystem.OnDisplayAnswerSelection = null;
            mDialogueSystem.OnDisplayAnswer = null;
        }

        public override void Execute()
        {
            if (mDialogue != null)
            {
                // The callbacks are set before Start, so they are in place when the dialogue
                // begins presenting answers.
                mDialogueSystem.OnDisplayAnswerSelection = OnDisplayAnswerSelection;
                mDialogueSystem.OnDisplayAnswer = OnDisplayAnswer;

                // The finish callback is stored here and invoked later through OnContinueGameplay,
                // so the item ends when the dialogue signals that gameplay may continue, not when
                // Execute returns.
                mFinishCallback = GetFinishCallback();
                mDialogue.SetContinueGameplayCallback(OnContinueGameplay);
                mDialogue.OnDialogueEnd += OnDialogFinished;
                mDialogue.OnSelectedResponse += OnSelectedResponse;
                mDialogue.Start();
            }
        }

        private void OnDisplayAnswerSelection()
        {
            // The null check on the input map keeps a repeated selection display from pushing a
            // second map and overwriting the saved lock state.
            if (DialogueStoryboardFactory.CanRespond(mContext, mSelection) && mInputMapObject == null)
            {
                mPreviousLockState = mVisualizationManager.InputManager.IsLocked;
                mVisualizationManager.InputManager.UnlockMapStack();
                mInputMapObject = mVisualizationManager.InputManager.PushMap(InputMaps.DialogSelection);
                // Submit is sent by hand to whichever UI element the event system has selected, so
                // a controller confirm press activates the highlighted answer.
                mInputDelegates = mVisualizationManager.InputManager.Register(new InputActionDelegate(RewiredConsts.Action.Default_UISubmit, args =>
                {
                    ExecuteEvents.Execute(UnityEventSystem.Instance.CurrentSelectedUIElement, new PointerEventData(EventSystem.current), ExecuteEvents.submitHandler);
                }));

                mVisualizationManager.InputManager.ActiveControllerChanged += OnControllerChanged;
                // Selects the first Button that Unity returns from the scene, so a controller has
                // a starting focus; with no buttons, the selection is set to null.
                var firstButton = Enumerable.FirstOrDefault(UnityEngine.Object.FindObjectsOfType<Button>());
                UnityEventSystem.Instance.SetSelectedUIElement(firstButton?.gameObject);
            }
            else
            {
                // A multiplayer client that cannot respond waits for the other player's choice, so
                // its unresponsive timer is reset and it is marked as waiting for ready.
                if (mMultiplayerManager.IsMultiplayerGame)
                {
                    mMultiplayerManager.ResetUnresponsiveTimer();
                    mMultiplayerManager.SetWaitingForReady(true);
                }
            }
        }

        void OnControllerChanged(InputType inputType)
        {
            var firstButton = Enumerable.FirstOrDefault(UnityEngine.Object.FindObjectsOfType<Button>());
            UnityEventSystem.Instance.SetSelectedUIElement(firstButton?.gameObject);
        }

        /// <summary>
        /// Undoes OnDisplayAnswerSelection: it unsubscribes, sends the chosen answer through the
        /// dialogue system, and pops the map. If the stack was locked before, it relocks it to the
        /// battle cinema scope map, then drops the input registration.
        /// </summary>
        private void OnSelectedResponse(object sender, SelectedResponseEventArgs e)
        {
            mVisualizationManager.InputManager.ActiveControllerChanged -= OnControllerChanged;
            mDialogueSystem.SendDialogueAnswer(mDialogue, e);

            mVisualizationManager?.InputManager.PopMap(mInputMapObject);
            if (mPreviousLockState)
            {
                mVisualizationManager.InputManager.LockMapStack(new[] { BattleInputMaps.BattleCinemaScope });
            }
            mInputMapObject = null;
            mInputDelegates?.Dispose();
            mInputDelegates = null;
        }

        private void OnContinueGameplay(string title)
        {
            FinishItem();
        }

        private void OnDialogFinished(object sender, EventArgs e)
        {
            mDialogue.OnDialogueEnd -= OnDialogFinished;
            mDialogue.OnSelectedResponse -= OnSelectedResponse;

            // Only dialogues that pause gameplay add the all-player wait; single-player games and
            // non-pausing dialogues finish on the base item alone.
            if (mDialogue.PauseGameplayUntilCompleted)
            {
                if (mGameworldInstance == null || mGameworldInstance.MetaSystemsContext == null)
                {
                    Logger.Default.Error($"{nameof(DialogueVisualizationItem)}.{nameof(OnDialogFinished)}(): err");
                }
                if (mMultiplayerManager.IsMultiplayerGame)
                {
                    mWaitItem = new WaitForAllPlayerVisualization(mMultiplayerManager, mGameworldInstance.MetaSystemsContext.EventSystem);
                    mWaitItem.Start();
                }
            }
        }

        private void FinishItem()
        {
            if (mFinishCallback != null)
            {
                mFinishCallback();
            }
        }

        public override string ToString()
        {
            return $"{nameof(DialogueVisualizationItem)}(source: {mContext.Source}, target: {mContext.Target}, textId: {mContext.TextReference})";
        }
    }
}
