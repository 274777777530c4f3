/*
 * Fluent builder for VictoryEvaluationResult. HasWon is not set here and stays false until
 * UpdateHasWon is called.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class VictoryEvaluationResultBuilder
  {
    private readonly VictoryEvaluationResult mResult = new VictoryEvaluationResult();
    public VictoryEvaluationResult Build()
    {
      // Returns the same instance on each call.
      return mResult;
    }

    public VictoryEvaluationResultBuilder WithMissionEnd(bool missionEnd)
    {
      mResult.MissionEnd = missionEnd;
      return this;
    }

    public VictoryEvaluationResultBuilder WithVictoriousTeams(params int[] victoriousTeams)
    {
      mResult.VictoriousTeams = victoriousTeams;
      return this;
    }
  }
}
