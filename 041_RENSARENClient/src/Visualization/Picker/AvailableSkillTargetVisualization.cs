/*
 * Shows per-character skill previews, with cover and chance for success, on the characters a
 * selected skill would affect. VisualizeAvailableTargets first clears every preview through
 * TurnOff. It then walks the active skill's successful targets and writes a preview onto each
 * visible affected character. ResetSkillSuccesPreview instead puts a neutral preview on every
 * visible agent the active entity detects nearby. All lookups go through the visual entity
 * registry, and entities missing from it are logged and skipped.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Selection;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;
using System;
using System.Linq;

namespace RENSAREN.Client.Visualization.Picker
{
    public class AvailableSkillTargetVisualization : IAvailableSkillTargetVisualization, IDisposable
    {
        private readonly IVisualEntityRegistry mVisualEntityRegistry;

        public AvailableSkillTargetVisualization(IVisualEntityRegistry visualEntityRegistry)
        {
            mVisualEntityRegistry = visualEntityRegistry;
        }

        public void VisualizeAvailableTargets(IGenericVisualEntity activeEntity, IActiveSkill activeSkill)
        {
            // Clearing first means characters the new skill no longer affects keep no stale
            // preview.
            TurnOff();
            EvaluateEachEntity(activeEntity, activeSkill);
        }

        public void TurnOff()
        {
            // Only registered entities with health and consciousness states carry a character view
            // model preview to clear.
            foreach (var p in mVisualEntityRegistry.OfType<IVisualEntity>()
                .Where(p => p.Entity.HasHealthAndConsciousnessStates())
                .Select(p => new {p.CharacterViewModel}))
            {
                p.CharacterViewModel.UnsetSkillPreview();
            }
        }

        public void Dispose()
        {
        }

        public void ResetSkillSuccesPreview(IGenericVisualEntity activeEntity, IActiveSkill activeSkill)
        {
            if (activeEntity == null)
                return;

            DetectionComponent detectionComponent;
            if (! activeEntity.Entity.TryGetComponent(out detectionComponent))
                return;

            foreach (var entity in detectionComponent.VisibleAgentsNear)
            {
                IVisualEntity characterVisualEntity;
                if (!mVisualEntityRegistry.TryGet(entity.Id, out characterVisualEntity))
                {
                    Logger.Default.Warning("Entity {0} not found in VisualEntityRegistry", entity.Id);
                    continue;
                }

                if (characterVisualEntity.Visibility == VisualEntityVisibility.Visible)
                {
                    // Uses no cover and -1 as the chance, the same chance value written for
                    // unsuccessful evaluations.
                    var skillPreview = new EvaluatedSkillPreview(NoCover.Instance.CoverId, -1.0f);
                    characterVisualEntity.CharacterViewModel.SetSkillPreview(skillPreview);
                }
            }
        }

        private void EvaluateEachEntity(IGenericVisualEntity activeEntity, IActiveSkill activeSkill)
        {
            DetectionComponent detectionComponent;
            // An active entity without a DetectionComponent gets no previews at all.
            if (!activeEntity.Entity.TryGetComponent(out detectionComponent))
                return;
            
            foreach (var target in activeSkill.SuccessfullTargets)
            {
                ActivityEvaluationResult result = target.Value;
                // One result can affect several entities, and each has its own workspace, whose
                // cover is shown.
                foreach (var wp in result.TargetWorkspaces)
                {
                    Entity entity = wp.Key;
                    EntityCalculationWorkspace workspace = wp.Value;

                    IVisualEntity characterVisualEntity;
                    if (!mVisualEntityRegistry.TryGet(entity.Id, out characterVisualEntity))
                    {
                        Logger.Default.Warning("Entity {0} not found in VisualEntityRegistry", entity.Id);
                        continue;
                    }

                    if (characterVisualEntity.Visibility == VisualEntityVisibility.Visible)
                    {
                        EvaluatedSkillPreview skillPreview;
                        // The chance comes from the source workspace, so every entity hit by one
                        // successful result shows the same chance; failed results show -1.
                        if (result.SkillWasSuccessful)
                        {
                            skillPreview = new EvaluatedSkillPreview(workspace.Cover.CoverId,
                                result.SourceWorkspace.ChanceForSuccess);
                        }
                        else
                        {
                            skillPreview = new EvaluatedSkillPreview(workspace.Cover.CoverId, -1.0f);
                        }

                        characterVisualEntity.CharacterViewModel.SetSkillPreview(skillPreview);

                        // The action cost is pushed to the affected character's skills view model
                        // along with the preview.
                        characterVisualEntity.SkillsViewModel.UpdateCurrentSkillActionCost(result.ActivityCost,
                            false);
                    }
                }
            }

            // Only an IVisualEntity has a skills view model, so other kinds of active entity raise
            // no change event.
            var skills = activeEntity as IVisualEntity;
            if (skills != null)
            {
                skills.SkillsViewModel.InvokeCTHChangedEvent();
            }
        }
    }
}
