/*
 * Flips the active state of several combat HUD and overlay objects, found by name in the scene,
 * whenever F2 is pressed, the Rewired Debug_Toggle_UI action fires, or Execute is called from
 * elsewhere. References are cached after the first successful lookup, so Execute can later
 * reactivate objects it has hidden. Rewired delegates added in Awake are removed again in
 * OnDestroy.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Rewired;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.UnityCommons.TechArt
{
    public class ToggleUiElements : MonoBehaviour
    {
        private GameObject mUI;
        private GameObject mHighlighting;
        private GameObject mMovementOutline;
        private GameObject mConcealmentGrass;
        private GameObject mMetaSkillBar;
        private GameObject mIsoGrid;

        public void Awake()
        {
            // Registers with every Rewired player for the Debug_Toggle_UI action. Each press
            // toggles, just like F2.
            foreach (var player in ReInput.players.AllPlayers)
            {
                player.AddInputEventDelegate(ToggleUI, UpdateLoopType.Update, InputActionEventType.ButtonJustPressed, RewiredConsts.Action.Debug_Toggle_UI);
            }
        }

        public void OnDestroy()
        {
            // Unregistering needs a ready Rewired input system, and removal is skipped when it is
            // not ready.
            if (!ReInput.isReady)
            {
                return;
            }

            foreach (var player in ReInput.players.AllPlayers)
            {
                player.RemoveInputEventDelegate(ToggleUI);
            }
        }

        private void ToggleUI(InputActionEventData data)
        {
            Execute();
        }

        public void Update()
        {
            if (UnityEngine.Input.GetKeyDown(KeyCode.F2))
            {
                Execute();
            }
        }

        [UsedImplicitly]
        public void Execute()
        {
            // GameObject.Find only returns active objects, so the lookup must succeed before the
            // first hide; after that, the cached reference is what lets Execute switch the object
            // back on.
            if (mUI == null)
            {
                mUI = GameObject.Find("CombatCanvas");
            }

            if (mUI != null)
            {
                // Each object flips from its own activeSelf, so objects that start in different
                // states stay out of step after every toggle.
                mUI.SetActive(!mUI.activeSelf);
            }

            // Toggle bottom skill bar
            if (mMetaSkillBar == null)
            {
                mMetaSkillBar = GameObject.Find("SkillbarPanel");
            }

            if (mMetaSkillBar != null)
            {
                mMetaSkillBar.SetActive(!mMetaSkillBar.activeSelf);
            }

            // Toggle path
            if (mHighlighting == null)
            {
                mHighlighting = GameObject.Find("Highlighting");
            }

            if (mHighlighting != null)
            {
                mHighlighting.SetActive(!mHighlighting.activeSelf);
            }

            if (mMovementOutline == null)
            {
                mMovementOutline = GameObject.Find("LineRenderer(Clone)");
            }
            if (mMovementOutline != null)
            {
                mMovementOutline.SetActive(!mMovementOutline.activeSelf);
            }

            // Toggle movement outline
            if(OutlineController.Instance != null)
            {
                // The outline controller is toggled through its enabled flag rather than through
                // its GameObject.
                OutlineController.Instance.enabled = !OutlineController.Instance.enabled;
            }

            if (mIsoGrid == null)
            {
                mIsoGrid = GameObject.Find ("grid_playerPos_scaling");
            }
			if (mIsoGrid != null)
			{
				mIsoGrid.SetActive (!mIsoGrid.activeSelf);
			}

            if (mConcealmentGrass == null)
            {
                mConcealmentGrass = GameObject.Find("_Concealment");
            }
        }
    }
}
