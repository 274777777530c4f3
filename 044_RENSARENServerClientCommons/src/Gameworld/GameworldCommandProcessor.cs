/*
 * Runs a batch of gameworld commands in order against one shared command context, and checks
 * whether the mission has ended after each command. A failing command is logged with the
 * simulation log context and does not stop the rest of the batch.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class GameworldCommandProcessor : IGameworldCommandProcessor
    {
        private readonly object mSimulationLogContext;
        private readonly IMissionEndEvaluator mMissionEndEvaluator;
        private readonly ICommandContext mCommandContext;

        public GameworldCommandProcessor(object simulationLogContext, ICommandContext commandContext, IMissionEndEvaluator missionEndEvaluator)
        {
            mSimulationLogContext = simulationLogContext;
            mMissionEndEvaluator = missionEndEvaluator;
            mCommandContext = commandContext;
        }

        public void Execute(IEnumerable<IGameworldCommand> gameworldCommands)
        {
            foreach (var gameworldCommand in gameworldCommands)
            {
                try
                {
                    gameworldCommand.Execute(mCommandContext);
                    // The mission end is evaluated after every command, so a batch can reach an
                    // end state partway through. The evaluator is skipped when its command throws.
                    mMissionEndEvaluator.Evaluate(mCommandContext);
                }
                catch (Exception exception)
                {
                    var message = string.Format("An exception occurred while executing gameworld command of type {0}.",
                        gameworldCommand.GetType());
                    // The exception is logged and swallowed, and the loop moves on to the next
                    // command. Any state the failed command already changed stays as it was.
                    Logger.Error(LogMessage.CreateFromException(mSimulationLogContext, message, exception));
                }
            }
        }
    }
}
