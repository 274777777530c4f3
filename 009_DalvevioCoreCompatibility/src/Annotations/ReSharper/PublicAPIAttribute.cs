using System;

namespace Dalvevio.Core.Compatibility.Annotations.ReSharper
{
    /// <summary>
    /// Code-analysis marker; it changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class PublicAPIAttribute : Attribute
    {
    }
}
