using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Core.Compability.CommandProcessing
{
    /// <summary>
    ///     Implementation of a local command finder based on reflection.
    /// </summary>
    public class CommandFinder : ICommandFinder
    {
        #region Fields

        private readonly HashSet<Assembly> mCommandAssemblies;

        #endregion

        #region Public Methods And Operators

        /// <summary>
        /// With no assemblies added, GetAvailableCommands returns an empty list, even for commands
        /// in this library.
        /// </summary>
        public CommandFinder()
        {
            mCommandAssemblies = new HashSet<Assembly>();
        }

        public CommandFinder(Assembly commandAssembly)
        {
            mCommandAssemblies = new HashSet<Assembly> {commandAssembly};
        }

        /// <summary>
        ///     Returns all commands available in the current implementation
        /// </summary>
        /// <returns>All available commands</returns>
        public IEnumerable<Type> GetAvailableCommands()
        {
            List<Type> resultList = new List<Type>();

            foreach (Assembly assembly in mCommandAssemblies)
            {
                // Each added assembly is merged with this library's own commands, so with two
                // assemblies the built-in commands are added to the list twice. Duplicates are
                // removed only within one Union.
                resultList.AddRange(AvailableCommands(assembly)
                    .Union(AvailableCommands(Assembly.GetExecutingAssembly()), new AotCompatibleComparer<Type>()));
            }

            return resultList;
        }

        /// <summary>
        ///     Finds the type of the command associated with the given command name.
        /// </summary>
        /// <param name="commandName">Name of the command to execute</param>
        /// <returns>Command to execute or null reference if could not be found.</returns>
        public Type GetCommand(string commandName)
        {
            // The lookup appends "Command" and ignores case, so "execute" matches ExecuteCommand.
            // With several matches, the first in assembly order wins.
            return GetAvailableCommands().FirstOrDefaultAotCompatible(type =>
                type.Name.ToLower() == (commandName + "Command").ToLower());
        }

        public void AddAssembly(Assembly assembly)
        {
            mCommandAssemblies.Add(assembly);
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Finds all available commands within the current assembly using reflection
        /// </summary>
        /// <returns>A list containing the type of all commands</returns>
        private IEnumerable<Type> AvailableCommands(Assembly assembly)
        {
            return
                from type in assembly.GetTypes()
                where typeof (ICommand).IsAssignableFrom(type)
                      && !type.IsAbstract
                select type;
        }

        #endregion
    }
}
