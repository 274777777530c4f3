using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Savegames
{
    /// <summary>
    ///     Meant to mark regular fields and properties to be serialized, which are not covered by the regular Savegame interfaces.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class IncludeInSavegameAttribute : Attribute
    {
    }
}
