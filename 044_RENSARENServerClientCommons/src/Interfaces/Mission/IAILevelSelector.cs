namespace RENSAREN.ServerClientCommons.Interfaces.Mission
{
	/// <summary>
	/// service to get the ailevel from an aibrain rank point
	/// </summary>
	public interface IAILevelSelector
	{
		/// <summary>
		/// Maps an AI rank point value to a difficulty level.
		/// </summary>
		AIDifficultyLevel GetAILevel(int aiRank);
	}
}
