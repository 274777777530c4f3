/*
 * Extension helpers for composites: Parameters wraps a composite in a ParameterReader, and
 * AddParameter attaches a new parameter component and returns the composite for chaining.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Parameters
{
    public static class CompositeExtensions
    {
        public static ParameterReader Parameters(this IComposite self) {
            return new ParameterReader(self);
        }

        public static IComposite AddParameter(this IComposite self, ulong parameterId, float parameterValue) {
            // No check for an existing component with this id is made here;
            // ParameterReader.AddOrReplace handles replacement.
            self.AddComponent(new Parameter(parameterId, parameterValue));
            return self;
        }
    }
}
