/*
 * Flags which visible, living, non-allied agents would hear the noise of the active skill at a
 * cell, by setting the heard-by-activity state on their character view models. Clear rebuilds the
 * list of field-of-view components of the active entity's team and resets every agent it flagged.
 * Highlight reads that list, so each highlight depends on a preceding Clear. Highlight first lets
 * SuppressHighlighting pick and store an evaluation result, then tests each noise event in the
 * result against each candidate agent through the gameworld's noise system.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class NoiseHighlighter : IPositionHighlighter
    {
        private readonly RENSAREN.Client.Selection.IActiveEntity mActiveEntity;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Taken once from the environment entity at construction and used for the ally check.
        /// </summary>
        private readonly TeamInfoComponent mTeamInfoComponent;

        /// <summary>
        /// Result chosen by the last SuppressHighlighting call, possibly null; used when Highlight
        /// is passed no result.
        /// </summary>
        private ActivityEvaluationResult mActivityEvaluationResult;

        private readonly List<FieldOfViewComponent> mActiveTeamFieldOfViews = new List<FieldOfViewComponent>();
        /// <summary>
        /// Holds exactly the view models set to heard, so Clear can reset those and no others.
        /// </summary>
        private readonly List<IVisualEntity> mHeardByActivityEntities = new List<IVisualEntity>();

        public NoiseHighlighter(RENSAREN.Client.Selection.IActiveEntity activeEntity, IVisualEntityRegistry visualEntityRegistry, IGameworldInstance gameworldInstance)
        {
            mActiveEntity = activeEntity;
            mVisualEntityRegistry = visualEntityRegistry;
            mGameworldInstance = gameworldInstance;
            mTeamInfoComponent = mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
        }

        public bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
        {
            if (SuppressHighlighting(cellPosition))
            {
                return false;
            }

            // Keeps agents that can detect or hear, have a position, are neither dead nor
            // unconscious, and are not allies of the active entity. Candidates come from every
            // team member's visible agents, so an agent seen by two members appears twice. It is
            // then checked twice and may be listed twice, which only repeats its reset in Clear.
            var visibleEnemies = mActiveTeamFieldOfViews.SelectMany(fieldOfView => fieldOfView.VisibleAgents,
                                                                    (fieldOfView, entity) => new {fieldOfView, entity})
                                                        .Where(a => (a.entity.HasComponent<DetectionComponent>() ||
                                                                     a.entity.HasComponent<HearingComponent>()) &&
                                                                    a.entity.HasComponent<IPositionComponent>() &&
                                                                    !a.entity.IsAgentDead() &&
                                                                    !a.entity.IsAgentUnconscious() &&
                                                                    !mTeamInfoComponent.HasTeamRelationshipTo(mActiveEntity.Entity,
                                                                                                              a.entity,
                                                                                                              Relationship.AllyRelationship))
                                                        .Select(a => a.entity);

            // A passed-in result takes precedence over the stored one, although suppression was
            // decided on the stored one.
            var activityResult = activityEvaluationResult ?? mActivityEvaluationResult;
            foreach (var entity in visibleEnemies)
            {
                var entityHearsActivity = false;
                // An agent counts as hearing once any single event in any noise group reaches it,
                // and both loops stop at the first hit. The group key goes to DoesEntityHear along
                // with each event's position and range.
                foreach (var noiseEvents in activityResult.NoiseInformation)
                {
                    foreach (var noiseEvent in noiseEvents.Value)
                    {
                        if (mGameworldInstance.NoiseSystem.DoesEntityHear(entity, noiseEvent.Position, noiseEvents.Key, noiseEvent.NoiseRange))
                        {
                            entityHearsActivity = true;
                            break;
                        }
                    }

                    if (entityHearsActivity)
                    {
                        break;
                    }
                }

                if (mVisualEntityRegistry.TryGet(entity.Id, out IVisualEntity visualEntity))
                {
                    if (visualEntity.CharacterViewModel != null)
                    {
                        // Every checked agent with a view model gets its flag set, true or false,
                        // but only agents that hear are recorded for reset.
                        visualEntity.CharacterViewModel.UpdateHearedByActivity(entityHearsActivity);
                        if (entityHearsActivity)
                        {
                            mHeardByActivityEntities.Add(visualEntity);
                        }
                    }
                }
            }

            // Returns true whether or not any agent hears.
            return true;
        }

        public void Clear()
        {
            // Without an active entity, the field-of-view list from the previous refresh stays in
            // use.
            if (mActiveEntity.Entity != null)
            {
                UpdateActiveFieldOfViews();
            }

            foreach (var heardByActivityEntity in mHeardByActivityEntities)
            {
                heardByActivityEntity.CharacterViewModel.UpdateHearedByActivity(false);
            }

            mHeardByActivityEntities.Clear();
        }

        /// <summary>
        /// Holds no subscriptions, so there is nothing to set up or release.
        /// </summary>
        public void Initialize(ISelection selection)
        {
        }

        public void Dispose()
        {
        }

        private bool SuppressHighlighting(IntVector2D cellPosition)
        {
            // This stores the result as a side effect, and Highlight reads that stored result
            // afterwards when it is passed none. The cell is evaluated again only when there is no
            // stored mouse-position result.
            var highlightEvaluationResult = mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult ?? mActiveEntity.ActiveSkill.EvaluateTargetPosition(cellPosition, null);
            mActivityEvaluationResult = highlightEvaluationResult;
            // A missing result suppresses; otherwise drawing needs a successful result and an
            // active skill.
            if (highlightEvaluationResult == null)
            {
                return true;
            }

            return !highlightEvaluationResult.SkillWasSuccessful || mActiveEntity.ActiveSkill.Skill == null;
        }

        private void UpdateActiveFieldOfViews()
        {
            // Cleared first, so an entity without a team component leaves the list empty and
            // Highlight then finds no candidates.
            mActiveTeamFieldOfViews.Clear();

            if (!mActiveEntity.Entity.TryGetComponent(out TeamComponent teamComponent))
            {
                return;
            }

            // Every member with a field of view is included.
            foreach (var member in teamComponent.Team.Members)
            {
                if (member.TryGetComponent(out FieldOfViewComponent fieldOfView))
                {
                    mActiveTeamFieldOfViews.Add(fieldOfView);
                }
            }
        }
    }
}
