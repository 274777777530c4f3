using System;

namespace Dalvevio.Core.Compatibility.Annotations
{
    /// <summary>
    /// Marks code that is a first draft, not yet reviewed or complete.
    /// It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class DraftAttribute : Attribute
    {
    }
}
