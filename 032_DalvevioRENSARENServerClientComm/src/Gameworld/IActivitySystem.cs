/*
 * Entry point for running activities, each given either by id or as an Activity object. There are
 * several variants: Run, TryRun, and DryRun, which evaluates without committing, plus variants
 * driven by triggers, activity groups and the client side. Listeners can be added to be told about
 * executed skills. Most overloads share a tail of optional parameters: target, executing entity,
 * and target area id, which default to null, null and 0.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;

using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
	public interface IActivitySystem
	{
        /// <summary>
        /// Only target, executing entity and target area id are optional here, so a caller with no
        /// target entity passes just a position.
        /// </summary>
        ActivityEvaluationResult RunActivity(int activityId, ITriggerActivityContext activityTriggerContext, Entity sourceEntity, IntVector2D targetPosition, Entity target = null, Entity executingEntity = null, int targetAreaId = 0);
		void RunTriggerActivity(int activityId, ITriggerActivityContext activityTriggerContext, Entity source, params Entity[] targets);
        /// <summary>
        /// Runs a sequence of activity references against zero or more targets, because targets is
        /// params.
        /// </summary>
        void RunTriggerActivities(IEnumerable<ActivityRef> activities, Entity source, params Entity[] targets);
        /// <summary>
        /// Unlike the other run methods, the group and client-side variants return an
        /// IVisualizationItem, which the caller can start and poll until it finishes.
        /// </summary>
        IVisualizationItem RunTriggerActivityGroups(TriggerActivityGroupDefinition[] activityGroupDefinition, Entity source, Entity executingEntity, int targetAreaId = 0);
        IVisualizationItem RunTriggerActivityClientSide(int activityId, ITriggerActivityContext activityTriggerContext, Entity source, Entity executingEntity, Entity[] targets);

        void AddActivityListener(IActivityListener activityListener);

        /// <summary>
        /// The Activity overload requires an explicit target argument, which may be null, while the
        /// id overload defaults it to null.
        /// </summary>
        ActivityEvaluationResult RunActivity(Activity activity, ITriggerActivityContext activityTriggerContext, Entity sourceEntity, IntVector2D targetPosition, Entity target, Entity executingEntity = null, int targetAreaId = 0);

        ActivityEvaluationResult TryRunActivity(Activity activity, ITriggerActivityContext activityTriggerContext, Entity sourceEntity, IntVector2D targetPosition, Entity target, Entity executingEntity = null, int targetAreaId = 0);
        ActivityEvaluationResult TryRunActivity(int activityId, ITriggerActivityContext activityContext, Entity sourceEntity, IntVector2D targetPosition, Entity target = null, Entity executingEntity = null, int targetAreaId = 0);

        /// <summary>
        /// The parameterized variants take one ActivityParameters object, for example one built by
        /// CreateParametersWithExecutingEntity, instead of separate arguments.
        /// </summary>
        ActivityEvaluationResult TryRunActivityWithParameters(ActivityParameters parameters, Activity activity);
        /// <summary>
        /// The condition is typed on ActivityParameters, so it inspects the same parameters object
        /// that the activity runs with.
        /// </summary>
        ActivityEvaluationResult TryRunActivityWithParametersAndCondition(ActivityParameters parameters, ICondition<ActivityParameters> condition, Activity activity);
        ActivityEvaluationResult DryRunActivityWithParameters(ActivityParameters parameters, Activity activity);
        /// <summary>
        /// Builds the ActivityParameters from the activity, source, target position, trigger
        /// context, usage and target, ready to pass to the parameterized run methods.
        /// </summary>
        ActivityParameters CreateParametersWithExecutingEntity(Activity activity, Entity sourceEntity, IntVector2D targetPosition, ITriggerActivityContext activityTriggerContext, ActivityUsage usage, Entity target);

        /// <summary>
        /// A dry run by id; unlike TryRunActivity by id, the target entity argument is required
        /// here.
        /// </summary>
        ActivityEvaluationResult DryRunActivity(int activityId, ITriggerActivityContext activityContext, Entity sourceEntity, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity = null, int targetAreaId = 0);
    }
}
