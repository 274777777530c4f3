using System;

namespace Dalvevio.Core.Compatibility.Annotations
{
    /// <summary>
    /// Marks a static class that only groups related members, as a namespace would.
    /// It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class NamespaceClassAttribute : Attribute
    {
    }
}
