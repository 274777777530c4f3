using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions
{
    /// <summary>
    /// A condition of a level's trigger script, checked against the running gameworld.
    /// </summary>
    public interface IScriptCondition : ICondition<ScriptConditionContext>
    {
    }
}
