/*
 * Collects a parameter sequence into a new Environment so it can be queried by id.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Parameters
{
    public static class ParameterEnumerableExtensions
    {
        public static IContainerOfIdentifiables<Parameter> ToContainer(this IEnumerable<Parameter> self)
        {
            var container = new Environment();
            container.AddMany(self);
            return container;
        }
    }
}
