using System;

namespace Dalvevio.Core.Compatibility.Annotations
{
    /// <summary>
    /// Marks a class that only carries data (a transfer or configuration object) and holds no logic.
    /// It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public sealed class DataOnlyObjectAttribute : Attribute
    {
    }
}
