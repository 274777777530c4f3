/*
 * Lists command types, resolves a name to one of them or null, and suggests completions.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    using System;
    using System.Collections.Generic;

    public interface ICommandFinder
    {
        IEnumerable<Type> GetAvailableCommands();
        Type GetCommand(string commandName);
        List<string> AutoComplete(string input);
    }
}
