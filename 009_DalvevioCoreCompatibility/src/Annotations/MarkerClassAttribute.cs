using System;

namespace Dalvevio.Core.Compatibility.Annotations
{
    /// <summary>
    /// Marks a class without members that only stands for a type, for example a promise without a value.
    /// It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class MarkerClassAttribute : Attribute
    {
    }
}
