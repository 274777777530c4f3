/*
 * Draws an animated line from the active character's weapon muzzle to an anchor on the targeted
 * entity while an attack is being aimed. Changes of active entity and of current target both
 * rebind to the active entity's view model and to the selection's busy flag and skill mode. Those
 * bindings record the target zone, which picks the anchor. Highlight only picks the entity and can
 * hide the line. The per-frame Update rebuilds the line, shows or hides it by the character
 * controller's ShouldShowAimLine, and scrolls the texture while it is visible.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Effects.Timelines;
using RENSAREN.UnityCommons.Extensions;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Time;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class AimLineHighlighter : IEntityHighlighter, IUpdatableSystem
    {
        const string TARGET_ANCHOR_NAME = "body";
        private static readonly TileHighlighterSetup sAimLineSetup = new TileHighlighterSetup("Prefabs/Map/AimLineRenderer", string.Empty);
        /// <summary>
        /// Texture units per second added to the horizontal UV offset. At 2 the texture completes
        /// one full cycle every half second.
        /// </summary>
        const float UV_OFFSET_SPEED = 2;
        private readonly IActiveEntity mActiveEntity;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly GameObject mAimLineGameObject;
        private IVisualEntity mCurrentHighlightedEntity;
        private IVisualEntity mVisualEntity;
        private BindingRepository mBindings;
        private ISelection mSelection;
        private Vector2 mUvOffset = Vector2.zero;
        private bool isVisible = false;
        private bool shouldbeVisible = false;
        private TargetHitAreaComponent currentTargetZone = null;
        private bool needsSetup = false;
        private TargetHitAreaComponent mPreviousTargetZone = null;

        public AimLineHighlighter(IPrefabFactory prefabFactory, IActiveEntity activeEntity, IUpdateDispatcher updateDispatcher)
        {
            mActiveEntity = activeEntity;
            mUpdateDispatcher = updateDispatcher;
            mAimLineGameObject = prefabFactory.CreateGameObjectFromPrefab(sAimLineSetup.Prefab);
            mBindings = new BindingRepository();

            // This handler is removed in Dispose. The other, on the current target, is added in
            // Initialize.
            mActiveEntity.OnActiveEntityChanged += ReBind;
        }

        private void ReBind(object sender, EventArgs e)
        {
            Bind(mActiveEntity.VisualEntity as IVisualEntity);
        }

        /// <summary>
        /// Bind reads mSelection, so Initialize must have run before the first active-entity or
        /// target change fires. Clearing first drops the bindings to a previous entity. With a null
        /// entity no bindings are added at all, and Initialize is still called on the empty
        /// repository.
        /// </summary>
        protected void Bind(IVisualEntity visualEntity)
        {
            mVisualEntity = visualEntity;

            mBindings.Clear();

            if (mVisualEntity != null)
            {
                mBindings.Bind(mVisualEntity.TargetZonesViewModel.CurrentTargetZone, OnTargetZoneChanged);
                mBindings.Bind(mSelection.IsBusy, OnUiIsBusy);
                mBindings.Bind(mSelection.SkillMode, OnSkillModeChanged);
            }

            mBindings.Initialize();
        }

        /// <summary>
        /// Entering Attack mode replays the view model's current zone through OnTargetZoneChanged,
        /// so a zone chosen before the mode switch is still picked up.
        /// </summary>
        void OnSkillModeChanged(SkillMode skillMode)
        {
            if (skillMode == SkillMode.Attack)
            {
                OnTargetZoneChanged(mVisualEntity.TargetZonesViewModel.CurrentTargetZone.Value);
            }
        }

        void OnUiIsBusy(bool isBusy)
        {
            if (isBusy)
            {
                Hide();
            }
        }

        /// <summary>
        /// The zone is stored only while a target is highlighted and the mode is Attack. Otherwise
        /// the previous currentTargetZone is kept. Setup reads the stored zone on the next Update.
        /// </summary>
        void OnTargetZoneChanged(TargetHitAreaComponent targetZone)
        {
            if (mVisualEntity == null)
            {
                return;
            }

            if (mCurrentHighlightedEntity != null && mSelection.SkillMode.Value == SkillMode.Attack)
            {
                mPreviousTargetZone = null;
                currentTargetZone = targetZone;
            }
        }

        /* Sets up the aim line.
        *
        */
        void Setup(TargetHitAreaComponent targetZone)
        {
            // Setup dereferences mCurrentHighlightedEntity. Update checks it for null before
            // calling.
            if (mVisualEntity == null || mSelection.SkillMode.Value != SkillMode.Attack)
            {
                return;
            }

            // Without a target zone the line aims at the "body" anchor. With a zone, the zone's
            // AnchorName is used instead.
            var anchorName = TARGET_ANCHOR_NAME;
            if (targetZone != null)
            {
                anchorName = targetZone.AnchorName;
            }

            string muzzleAnchorSuffix = "muzzle";

            // The muzzle is looked up on the weapon equipped in the "handr" anchor of the active
            // character. The target anchor is looked up on the highlighted entity.
            Transform muzzleAnchorTransform = EffectHelper.GetMuzzleAnchorForEquippedWeapon(mVisualEntity.CharacterController, "handr", muzzleAnchorSuffix);
            Transform anchorTransform = mCurrentHighlightedEntity.CharacterController.Anchors.Get(anchorName);
            mVisualEntity.CharacterController.SetAimingPosition(anchorTransform.position);
            var lineRenderer = mAimLineGameObject.GetComponent<LineRenderer>();
            // Point 0 is the target anchor and point 1 is the muzzle, so the line runs from target
            // to muzzle. The scrolling in Update moves the texture along that order.
            lineRenderer.positionCount = 2;
            lineRenderer.SetPosition(0, anchorTransform.position);
            lineRenderer.SetPosition(1, muzzleAnchorTransform.position);
        }

        void Show()
        {
            // Show records the zone the line was shown for. Hide and a zone change reset that
            // record to null.
            mPreviousTargetZone = currentTargetZone;
            mAimLineGameObject.SetActive(true);
            isVisible = true;
        }

        void Hide()
        {
            mPreviousTargetZone = null;
            mAimLineGameObject.SetActive(false);
            isVisible = false;
        }

        public void Highlight(IGenericVisualEntity visualEntity, ActivityEvaluationResult activityEvaluationResult)
        {
            // The selection's current target takes priority over the entity passed in, so a chosen
            // target keeps the line while the mouse hovers elsewhere. A result that is not an
            // IVisualEntity counts as null and clears the line.
            var current = (mSelection.CurrentTarget.VisualEntity ?? visualEntity) as IVisualEntity;

            mCurrentHighlightedEntity = current;

            if (mCurrentHighlightedEntity != null)
            {
                UpdateVisibility(activityEvaluationResult);
            }
            else
            {
                Clear();
            }
        }

        public void Clear()
        {
            Hide();
            mCurrentHighlightedEntity = null;
        }

        public void Initialize(ISelection selection)
        {
            mSelection = selection;
            selection.CurrentTarget.OnTargetChanged += ReBind;
        }

        /// <summary>
        /// Nothing is drawn until there is an active entity, a highlighted entity with an entity,
        /// and an active skill. Once those hold, the line endpoints and aiming position are
        /// refreshed every frame.
        /// </summary>
        public void Update(IDeltaTime delta)
        {
            if (mActiveEntity.Entity == null || mCurrentHighlightedEntity == null || mCurrentHighlightedEntity.Entity == null || mActiveEntity.ActiveSkill.Skill == null)
            {
                return;
            }

            // not really sure why this is neccessary, but playing the test scene, which includes a dummy, and starting playing as if that dummy "attacks"
            // the aimline was not displayed on first attack, but on next(maybe on all further attacks, have not tested this)
            Setup(currentTargetZone);

            // Showing happens only here, when the controller asks for the line. UpdateVisibility
            // can only hide it.
            if (mVisualEntity.CharacterController.ShouldShowAimLine() && !isVisible)
            {
                Setup(currentTargetZone);
                Show();
            }
            if (isVisible && !mVisualEntity.CharacterController.ShouldShowAimLine())
            {
                Hide();
            }

            if (isVisible)
            {
                //Scroll the aim line muzzle to anchor
                mUvOffset += new Vector2(Time.deltaTime * UV_OFFSET_SPEED, 0);
                // The offset wraps into [0, 1). Starting at 0.98, a frame of 0.02 s adds 0.04 and
                // gives 1.02, which becomes 0.02. The texture scrolls with Unity's Time.deltaTime
                // rather than the delta parameter.
                mUvOffset.x %= 1;
                mAimLineGameObject.GetComponent<LineRenderer>().material.SetTextureOffset("_MainTex", mUvOffset);
                // Re-evaluating each visible frame with the skill's last mouse-position result
                // hides the line as soon as that result stops qualifying.
                UpdateVisibility(mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult);
            }
        }

        /// <summary>
        /// This only ever hides. A later Update shows the line again once the controller asks for
        /// it.
        /// </summary>
        private void UpdateVisibility(ActivityEvaluationResult activityEvaluationResult)
        {
            var visualEntity = mActiveEntity.VisualEntity as IVisualEntity;
            if (SurpressHighlighting(activityEvaluationResult) || visualEntity == null)
            {
                Hide();
            }
        }

        /// <summary>
        /// Suppression applies when there is no result, the skill failed, no skill is active, or
        /// the activity's visualization flags turn off the projectile line.
        /// </summary>
        private bool SurpressHighlighting(ActivityEvaluationResult activityEvaluationResult)
        {
            return activityEvaluationResult == null
                || activityEvaluationResult.SkillWasSuccessful == false
                || mActiveEntity.ActiveSkill.Skill == null
                || mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.ShowProjectileLine == false;
        }

        /// <summary>
        /// Dispose dereferences mSelection, so Initialize must have been called first.
        /// </summary>
        public void Dispose()
        {
            mUpdateDispatcher.Unregister(this);
            mBindings.Dispose();
            mActiveEntity.OnActiveEntityChanged -= ReBind;
            mSelection.CurrentTarget.OnTargetChanged -= ReBind;
        }
    }
}
