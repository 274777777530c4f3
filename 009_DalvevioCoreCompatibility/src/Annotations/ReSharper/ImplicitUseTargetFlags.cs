using System;

namespace Dalvevio.Core.Compatibility.Annotations.ReSharper
{
    /// <summary>
    /// What an implicit use marked by UsedImplicitly reaches: the marked item, its members, or both.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}
