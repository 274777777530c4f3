/*
 * Finds concrete ICommand types in a set of assemblies by reflection, caches them, and maps user
 * input to one of them. mCommandAssemblies holds the sources and mAvailableCommands the cache;
 * UpdateAvailableCommands rebuilds the cache from the sources in the constructor that takes
 * assemblies and in AddAssembly. GetCommand and AutoComplete only read the cache, so a finder made
 * with the parameterless constructor knows no commands until AddAssembly is called.
 */
namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using RENSAREN.Core.Compatibility.Logging;

    public class CommandFinder : ICommandFinder
    {
        /// <summary>
        /// Cache of command types; being a set, a type reached twice is kept once.
        /// </summary>
        private readonly HashSet<Type> mAvailableCommands = new HashSet<Type>();
        private readonly HashSet<Assembly> mCommandAssemblies = new HashSet<Assembly>();

        public CommandFinder()
        {
        }

        public CommandFinder(IEnumerable<Assembly> commandAssemblies)
        {
            mCommandAssemblies = new HashSet<Assembly>(commandAssemblies);
            UpdateAvailableCommands();
        }

        public IEnumerable<Type> GetAvailableCommands()
        {
            return mAvailableCommands;
        }

        /// <summary>
        /// Tries three passes and returns the first hit, else null. The first pass matches the
        /// exact, case-sensitive type name. The second compares input plus 'Command' in lower case,
        /// so 'displayall' finds DisplayAllCommand. The third compares the type's capitals with
        /// input plus 'C', so 'DA' matches 'DAC'. Within a pass, the set's enumeration order picks
        /// among several matches.
        /// </summary>
        public Type GetCommand(string commandName)
        {
            IEnumerable<Type> availableCommands = GetAvailableCommands();

            Type candidate = availableCommands.FirstOrDefault(t => t.Name == commandName);

            if (candidate != null)
            {
                return candidate;
            }

            string commandNameLowered = (commandName + "Command").ToLower();

            Type secondCandidate = availableCommands.FirstOrDefault(type => type.Name.ToLower() == commandNameLowered);

            if (secondCandidate != null)
            {
                return secondCandidate;
            }

            // Nothing is lowered here, so this pass is case-sensitive: 'da' gives 'daC', which no
            // capitals-only name can equal.
            string commandNameShortLowered = commandName + "C";

            Type thirdCandidate =
                availableCommands.FirstOrDefault(
                    type => UppercaseOnly(type.Name) == commandNameShortLowered);

            if (thirdCandidate != null)
            {
                return thirdCandidate;
            }

            return null;
        }

        /// <summary>
        /// Keeps a type when its lowercased name starts with the lowercased input, or when its
        /// capitals start with the input as typed. It returns the name without a trailing
        /// 'Command', so 'ex' yields 'Execute' and 'DA' yields 'DisplayAll'. Empty input keeps
        /// every type.
        /// </summary>
        public List<string> AutoComplete(string input)
        {
            string inputLower = input.ToLower();
            var availableCommands = new List<string>();

            foreach (Type command in GetAvailableCommands())
            {
                string availableCommand = command.Name;

                if (command.Name.EndsWith("Command"))
                {
                    availableCommand = command.Name.Remove(command.Name.Length - "Command".Length);
                }

                if (command.Name.ToLower().StartsWith(inputLower))
                {
                    availableCommands.Add(availableCommand);
                }
                else if (UppercaseOnly(command.Name).StartsWith(input))
                {
                    availableCommands.Add(availableCommand);
                }
            }

            return availableCommands;
        }

        private void UpdateAvailableCommands()
        {
            mAvailableCommands.Clear();

            foreach (Assembly commandAssembly in mCommandAssemblies)
            {
                foreach (Type type in AvailableCommands(commandAssembly))
                {
                    mAvailableCommands.Add(type);
                }
            }
        }

        private string UppercaseOnly(string s)
        {
            // Keeps only uppercase letters, e.g. 'HelpCommand' becomes 'HC'.
            return new string(s.Where(char.IsUpper).ToArray());
        }

        public void AddAssembly(Assembly assembly)
        {
            mCommandAssemblies.Add(assembly);
            UpdateAvailableCommands();
        }

        private IEnumerable<Type> AvailableCommands(Assembly assembly)
        {
            try
            {
                // Interfaces count as abstract, so ICommand itself and abstract bases are left
                // out.
                return assembly.GetTypes()
                    .Where(type => typeof(ICommand).IsAssignableFrom(type) && !type.IsAbstract);
            }
            catch (ReflectionTypeLoadException ex)
            {
                // A type-load failure drops the whole assembly's commands; each loader exception
                // is logged on its own indented line.
                Logger.Default.Error(string.Format("{0}.{1}():\n\t{2}", "CommandFinder", "AvailableCommands",
                    string.Join("\n\t", ex.LoaderExceptions.Select(t => t.ToString()).ToArray())));

                return new Type[] {};
            }
        }
    }
}
