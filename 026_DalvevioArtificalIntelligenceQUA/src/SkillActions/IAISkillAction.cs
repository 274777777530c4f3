using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions
{
	/// <summary>
	/// Represents a skill action an AI might decide on
	/// </summary>
	public interface IAISkillAction
	{
		/// <summary>
		/// Executes this instance of the skill action.
		/// </summary>
		void Execute();

		/// <summary>
		/// Determines whether this instance [can execute].
		/// </summary>
		bool DryRunSucceeds();

		/// <summary>
		/// Dry runs the skill action
		/// </summary>
		ActivityEvaluationResult DryRun();
    }
}
