/*
 * Holds one scored candidate: an activity with its target entity or position, the skill action,
 * the dry-run result, and per-assessment values, stopwatches and counts keyed by assessment
 * instance. DryRunAttempted only checks that a result is present, while DryRunSuccessful also
 * needs SkillWasSuccessful.
 */
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
	public class ActivityAssessmentField
	{
	    #region Properties

		public float TotalWeight { get; set; }

		public AIAgentActivity AgentActivity { get; set; }
		public Entity TargetEntity { get; set; }
		public IntVector2D TargetPosition { get; set; }

		public IAISkillAction SkillAction { get; set; }
		public bool DryRunAttempted => DryRunResult != null;
		public bool DryRunSuccessful => DryRunResult != null && DryRunResult.SkillWasSuccessful;

		public bool Chosen { get; set; }
		
		public Dictionary<IActivityAssessment, System.Diagnostics.Stopwatch> Stopwatches { get; set; }
		public Dictionary<IActivityAssessment, int> AssessmentCounts { get; set; }
		public ActivityEvaluationResult DryRunResult { get; set; }
		/// <summary>
		/// This dictionary has no setter and is created with the object, so callers fill this one
		/// instance instead of replacing it.
		/// </summary>
		public Dictionary<IActivityAssessment, SingleAssessmentResult>  AssessmentValues { get; } = new Dictionary<IActivityAssessment, SingleAssessmentResult>();

		#endregion


	}
}
