/*
 * Holds three lookups of concrete component types: by full name, by assembly-qualified name, and
 * the set of their assemblies. The constructor keeps the given collections as they are, so a
 * caller can still fill them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RENSAREN.Client.Savegames
{
    public struct AllComponentTypesSummary
    {
        public readonly Dictionary<string, Type> FullNameLookup;
        public readonly Dictionary<string, Type> AssemblyQualifiedLookup;
        public readonly HashSet<AssemblyName> AssemblyNames;

        public AllComponentTypesSummary(Dictionary<string, Type> fullNameLookup, Dictionary<string, Type> assemblyQualifiedLookup, HashSet<AssemblyName> assemblyNames)
        {
            this.FullNameLookup = fullNameLookup;
            this.AssemblyQualifiedLookup = assemblyQualifiedLookup;
            this.AssemblyNames = assemblyNames;
        }
    }
}
