using System;

namespace Dalvevio.Core.Compatibility.Annotations
{
    /// <summary>
    /// Marks a class whose members are meant to be overridden or mocked, so it must not be sealed.
    /// It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class VirtualAttribute : Attribute
    {
    }
}
