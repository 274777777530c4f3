using System;

namespace Dalvevio.Core.Compatibility.Annotations.ReSharper
{
    /// <summary>
    /// Marks an item that is used by reflection, the engine or another program, so code analysis
    /// doesn't report it unused. It changes nothing at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        public UsedImplicitlyAttribute()
            : this(ImplicitUseTargetFlags.Default)
        {
        }

        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
        {
            TargetFlags = targetFlags;
        }

        public UsedImplicitlyAttribute(string reason)
            : this(ImplicitUseTargetFlags.Default)
        {
            Reason = reason;
        }

        public ImplicitUseTargetFlags TargetFlags { get; private set; }

        public string Reason { get; private set; }
    }
}
