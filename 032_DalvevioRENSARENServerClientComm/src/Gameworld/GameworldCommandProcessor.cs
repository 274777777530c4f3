/*
 * Runs a sequence of gameworld commands, in order, against one shared command context that holds
 * the controller. An exception from one command is logged with the simulation log context, and the
 * loop goes on with the next command.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System;

    public class GameworldCommandProcessor : IGameworldCommandProcessor
    {
        private readonly ICommandContext mCommandContext;
        private readonly object mSimulationLogContext;

        public GameworldCommandProcessor(object simulationLogContext, IGameworldController gameworldController)
        {
            mSimulationLogContext = simulationLogContext;
            // The context is created once, and every command passed to Execute gets this same
            // instance.
            mCommandContext = new DefaultCommandContext
                              {
                                  GameworldController = gameworldController,
                              };
        }

        #region Implementation of IGameworldCommandProcessor

        public void Execute(IEnumerable<IGameworldCommand> gameworldCommands)
        {
        
            foreach(var gameworldCommand in gameworldCommands)
            {
                try
                {
                    gameworldCommand.Execute(mCommandContext);
                }
                catch (Exception e)
                {
                    // The exception is logged and swallowed, so one failing command neither stops
                    // the remaining ones nor reaches the caller.
                    Logger.Default.Error(LogMessage.CreateFromException(mSimulationLogContext, "An exception occurred while executing gameworld command.", e));
                }
            }
        }
        #endregion
    }
}
