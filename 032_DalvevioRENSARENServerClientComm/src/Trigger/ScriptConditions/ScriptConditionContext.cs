/*
 * Context handed to script conditions; it carries the gameworld instance, fixed once in the
 * constructor.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.ScriptConditions
{
    public class ScriptConditionContext
    {
        public readonly IGameworldInstance GameworldInstance;

        public ScriptConditionContext(IGameworldInstance gameworldInstance)
        {
            GameworldInstance = gameworldInstance;
        }
    }
}
