using System;

namespace Dalvevio.Core.Compatibility.Annotations
{
    /// <summary>
    /// Marks an item so simple that it needs no unit tests of its own.
    /// It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class MeansNoUnitTestsNeededAttribute : Attribute
    {
    }
}
