/*
 * Marks a property that LoadableType skips when it builds loaders, as AStaticDataRecord does for
 * Id.
 */
using System;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DoNotLoadAttribute : Attribute
    {
    }
}
