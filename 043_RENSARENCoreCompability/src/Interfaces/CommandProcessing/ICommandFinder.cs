/*
 * Maps a command name to a Type, lists the available command Types, and accepts further Assembly
 * objects through AddAssembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RENSAREN.Core.Compability.Interfaces.CommandProcessing
{
    public interface ICommandFinder
    {
        IEnumerable<Type> GetAvailableCommands();
        Type GetCommand(string commandName);
        void AddAssembly(Assembly assembly);
    }
}
