/*
 * Shows floating combat texts as screen-space panels anchored to world positions. Each text from
 * the floating-text manager is either shown at once or, if it arrives within 0.1 s of the previous
 * one, delayed through the coroutine service so texts appear at least 0.1 s apart. Showing a text
 * clones the hidden panel prefab under the prefab's parent and anchors it to a new world object at
 * the target's head anchor or at the given position. Style, callback and text then go to the
 * panel. Dispose unsubscribes from the manager.
 */
namespace RENSAREN.Client.UIController.BattleUI
{
    using System.Collections;
    using StateMachine;
    using UnityCommons;
    using static UserInterface.CombatUIView;
    using UnityEngine;
    using Visualization.FloatingTexts;

    public class BattleFloatingTextUIController : AnUIController
    {
        private readonly Camera mCamera;
        private readonly IFloatingTextManager mFloatingTextManager;
        private readonly FloatingTextPanelView mFloatingTextPanelPrefab;
        private readonly ICoroutineService mCoroutineService;

        /// <summary>
        /// Time of the last shown text, or the reserved time of the latest delayed one; it starts
        /// at 0.
        /// </summary>
        private double mLastFloatingTextTime;

        public BattleFloatingTextUIController(FloatingTextPanelView floatingTextPanelPrefab,
                                              IFloatingTextManager floatingTextManager,
                                              Camera camera, ICoroutineService coroutineService) : base(null)
        {
            mFloatingTextPanelPrefab = floatingTextPanelPrefab;
            mFloatingTextManager = floatingTextManager;
            mCamera = camera;
            mCoroutineService = coroutineService;

            mFloatingTextManager.NewFloatingTextReceived += OnNewFloatingTextReceived;
            // The prefab is hidden so that only its clones are seen.
            mFloatingTextPanelPrefab.gameObject.SetActive(false);
        }

        private void OnNewFloatingTextReceived(FloatingTextParameters floatingText)
        {
            var currentTime = Time.time;
            // A text that arrives within 0.1 s of the last one is delayed. For example, if the
            // last text appeared at 5.00 and a new one arrives at 5.04, the delay is last + 0.1 -
            // currentTime = 0.06 s.
            if (currentTime < (mLastFloatingTextTime + 0.1f))
            {
                var delay = mLastFloatingTextTime + 0.1f - currentTime;
                // Worked chain with last at 5.00: texts arriving at 5.04 and 5.05 get delays of
                // 0.06 and 0.15 and appear near 5.10 and 5.20, because each delayed text moves the
                // reservation forward by 0.1.
                mLastFloatingTextTime += 0.1f;
                mCoroutineService.StartCoroutine(TriggerFloatingTextTimed(delay, floatingText));
            }
            else
            {
                TriggerFloatingText(floatingText);
            }
        }

        private void TriggerFloatingText(FloatingTextParameters floatingText)
        {
            // Each text gets its own instance. It is parented with worldPositionStays false so it
            // keeps its local layout under the prefab's parent.
            GameObject floatingTextPanelInstance = GameObject.Instantiate(mFloatingTextPanelPrefab.gameObject);
            floatingTextPanelInstance.transform.SetParent(mFloatingTextPanelPrefab.gameObject.transform.parent, false);

            FloatingTextPanelView floatingTextPanel = new FloatingTextPanelView(floatingTextPanelInstance);

            // A fresh anchor object per text. With neither a target entity nor a position, it
            // stays at the world origin.
            var floatingTextAnchor = new GameObject("FloatingTextAnchor");

            if (floatingText.TargetEntity != null)
            {
                // The head anchor's position is copied once, so the text does not follow the
                // entity if it moves later.
                var targetTransform = floatingText.TargetEntity.CharacterController.Anchors.Get("head");
                floatingTextAnchor.transform.position = targetTransform.position;
            }
            else if (floatingText.Position != null)
            {
                floatingTextAnchor.transform.position = floatingText.Position.Value;
            }

            floatingTextPanel.UIRectAnchorTransform.Target = floatingTextAnchor.transform;
            floatingTextPanel.UIRectAnchorTransform.TargetCamera = mCamera;

            floatingTextPanel.FloatingTextController.SetStyle(floatingText.Style);
            floatingTextPanel.FloatingTextController.Callback = floatingText.Callback;
            floatingTextPanel.FloatingText.Text = floatingText.Text;
            floatingTextPanel.gameObject.SetActive(true);

            // Set when a text appears, and reserved ahead when a text is delayed, so delayed texts
            // push back the spacing for later ones.
            mLastFloatingTextTime = System.Math.Max(mLastFloatingTextTime, Time.time);
        }

        private IEnumerator TriggerFloatingTextTimed(double time, FloatingTextParameters floatingText)
        {
            // WaitForSeconds uses scaled game time, matching the Time.time used to compute the
            // delay.
            yield return new WaitForSeconds((float)time);
            TriggerFloatingText(floatingText);
            yield return null;
        }

        public override void Dispose()
        {
            mFloatingTextManager.NewFloatingTextReceived -= OnNewFloatingTextReceived;

            base.Dispose();
        }
    }
}
