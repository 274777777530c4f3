/*
 * Converts parameters through lookup tables: an input's id selects an OutputParameterTable, and
 * the lookup strategy reads that table at the input's value to give a parameter under the table's
 * output id. Both Execute overloads share Convert; the sequence overload is lazy, converting only
 * as its result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Parameters
{
    public class ParameterFunction : IFunction<Parameter>
    {
        [UsedImplicitly]
        public static ParameterFunction CreateForDeserialization()
        {
            return new ParameterFunction();
        }

        private ParameterFunction()
        {
        }

        public ParameterFunction(ulong id, Dictionary<ulong, OutputParameterTable> parameterTables, IDictionaryLookupStrategy lookupStrategy)
        {
            ParameterTables = parameterTables;
            LookupStrategy = lookupStrategy;
            Id = id;
        }

        public IDictionaryLookupStrategy LookupStrategy { get; set; }
        public Dictionary<ulong, OutputParameterTable> ParameterTables { get; set; }

        public ulong Id { get; private set; }

        public IEnumerable<Parameter> Execute(IEnumerable<Parameter> input)
        {
            return input.Select(Convert);
        }

        public Parameter Execute(Parameter input)
        {
            return Convert(input);
        }

        private Parameter Convert(Parameter input)
        {
            // An input id missing from ParameterTables throws KeyNotFoundException; for the
            // sequence overload this surfaces during enumeration, not at the call.
            var outputParameterTableEntry = ParameterTables[input.Id];
            // Example: input #3 = 0.5 with a table entry for 3 whose ParameterId is 9 yields #9
            // valued at whatever the strategy returns for 0.5; the input's name is not carried
            // over.
            return new Parameter(outputParameterTableEntry.ParameterId, LookupStrategy.GetValueFor(outputParameterTableEntry.Table, input.Value));
        }
    }
}
