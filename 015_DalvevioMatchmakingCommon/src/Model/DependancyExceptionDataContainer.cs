/*
 * Wraps a list of dependency error entries together with the container's own type name.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.Model
{
    public class DependancyExceptionDataContainer
    {
        public String TypeName { get; set; }
        public List<DependancyExceptionData> Errors { get; set; }
        public DependancyExceptionDataContainer()
        {
            // TypeName is set to the literal class name "DependancyExceptionDataContainer".
            this.TypeName = typeof(DependancyExceptionDataContainer).Name;
        }
        public DependancyExceptionDataContainer(IEnumerable<DependancyExceptionData> errors)
            : this()
        {
            // The parameterless constructor leaves Errors null; this one copies the sequence into
            // a new list.
            this.Errors = new List<DependancyExceptionData>(errors);
        }
    }
}
