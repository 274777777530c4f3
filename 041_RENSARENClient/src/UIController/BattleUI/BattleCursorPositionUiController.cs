/*
 * Positions the target skill-cost panel either on an anchor of the targeted entity or at the mouse
 * cursor. Selection events (active skill, mouse-position skill result, target and target result
 * changes) and the bound target-zone visibility and skill-mode values all lead to UpdatePosition.
 * It tries the current target first, then the target from the last mouse-position evaluation, and
 * falls back to following the mouse only when the previous pointer lies on a valid cell. Each
 * branch that changes the panel enables exactly one of its Anchor and UIFollowMouse components.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UIController.StateMachine;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.UIController.BattleUI
{
    public class BattleCursorPositionUiController : AnUIController
    {
        private readonly ISelection mSelection;
        private readonly TargetSkillCostPanelView mView;
        private readonly IVisualEntityRegistry mRegistry;
        private readonly IObservableValue<bool> mIsTargetZoneControllerVisible;

        public BattleCursorPositionUiController(ISelection selection, TargetSkillCostPanelView view, IVisualEntityRegistry registry, IObservableValue<bool> isTargetZoneControllerVisible)
            : base(null)
        {
            mSelection = selection;
            mView = view;
            mRegistry = registry;
            mIsTargetZoneControllerVisible = isTargetZoneControllerVisible;
            // The panel starts in mouse-follow mode until a target anchor is found.
            mView.Anchor.enabled = false;
            mView.UIFollowMouse.enabled = true;
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged += Update;
            mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged += Update;
            mSelection.CurrentTarget.OnTargetChanged += Update;
            mSelection.CurrentTarget.OnTargetResultChanged += Update;
            mSelection.ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
            Bind();
        }

        private void Bind()
        {
            // Bind runs again on every active-entity change, so the repository is cleared before
            // both bindings are added again. Either bound value, whatever it holds, only triggers
            // a repositioning.
            BindingRepository.Clear();
            BindingRepository.Bind(mIsTargetZoneControllerVisible, delegate(bool b)
            {
                UpdatePosition();
            });
            BindingRepository.Bind(mSelection.SkillMode, delegate (SkillMode b)
            {
                UpdatePosition();
            });
            BindingRepository.Initialize();
        }

        private void OnActiveEntityChanged(object sender, EventArgs e)
        {
            Bind();
        }

        public override void Dispose()
        {
            mSelection.ActiveEntity.ActiveSkill.OnActiveSkillChanged -= Update;
            mSelection.ActiveEntity.ActiveSkill.OnMousePositionSkillResultChanged -= Update;
            mSelection.CurrentTarget.OnTargetChanged -= Update;
            mSelection.CurrentTarget.OnTargetResultChanged -= Update;
            mSelection.ActiveEntity.OnActiveEntityChanged -= OnActiveEntityChanged;
            base.Dispose();
        }

        /// <summary>
        /// Returns true only when the panel was moved onto an anchor, and false tells the caller to
        /// try the next candidate. A null target, or a skill mode that needs no targets, fails at
        /// once.
        /// </summary>
        private bool SetAnchorToTarget(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target)
        {
            if (target == null)
            {
                return false;
            }

            if (!SkillModus.SkillModeRequiresTargets(mSelection.SkillMode.Value))
            {
                return false;
            }

            IVisualEntity visualEntity;
            if (mRegistry.TryGet(target.Id, out visualEntity))
            {
                // An entity with a default target zone is anchored on the anchor named by that
                // zone in its character controller.
                if (visualEntity.TargetZonesViewModel != null)
                {
                    IObservableValue<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TargetHitAreaComponent> defaultTargetZone = visualEntity.TargetZonesViewModel.DefaultTargetZone;
                    if (defaultTargetZone != null)
                    {
                        string value = defaultTargetZone.Value.AnchorName;
                        mView.UIFollowMouse.enabled = false;
                        mView.Anchor.enabled = true;
                        mView.Anchor.Target = visualEntity.CharacterController.Anchors.Get(value);
                        mView.Anchor.Execute();
                        return true;
                    }
                }
            }

            // Without a usable target zone, world objects fall back to the fixed "hip" anchor, and
            // other entities return false.
            if (visualEntity != null && visualEntity is WorldObjectView)
            {
                mView.UIFollowMouse.enabled = false;
                mView.Anchor.enabled = true;
                mView.Anchor.Target = visualEntity.CharacterController.Anchors.Get("hip");
                mView.Anchor.Execute();
                return true;
            }
            
            return false;
        }

        private void Update(object sender, EventArgs e)
        {
            UpdatePosition();
        }

        /// <summary>
        /// Candidates are tried in order: the current target, then the target of the last
        /// mouse-position evaluation, then the cursor.
        /// </summary>
        private void UpdatePosition()
        {
            if (mSelection.CurrentTarget.Entity != null)
            {
                if (SetAnchorToTarget(mSelection.CurrentTarget.Entity))
                {
                    return;
                }
            }

            var result = mSelection.ActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult;
            var previousPointer = mSelection.ActiveEntity.ActiveSkill.PreviousPointerPosition;
            if (result != null && result.Target != null)
            {
                var target = result.Target;
                if (SetAnchorToTarget(target))
                {
                    return;
                }
            }

            // If neither target yields an anchor and the previous pointer is null or on an invalid
            // cell, the panel keeps whatever mode it was already in.
            if (previousPointer != null && previousPointer.CellCoordinate != IntVector2D.InvalidVector)
            {
                mView.Anchor.enabled = false;
                mView.UIFollowMouse.enabled = true;
            }
        }
    }
}
