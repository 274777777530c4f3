/*
 * Produces a VictoryEvaluationResult. It takes no arguments, so any input comes from the
 * implementing object.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
    public interface IVictoryEvaluator
    {
        VictoryEvaluationResult Evaluate();
    }
}
