using System;

namespace Dalvevio.Core.Compatibility.Annotations
{
    /// <summary>
    /// Marks an item that is meant for use inside its own library only.
    /// It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class InternalAttribute : Attribute
    {
    }
}
