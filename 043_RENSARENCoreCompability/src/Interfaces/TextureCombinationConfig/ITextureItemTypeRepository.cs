using System.Collections;
using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    /// <summary>
    /// Enumerable collection of texture item types, looked up either by string identifier or by int
    /// id.
    /// </summary>
    public interface ITextureItemTypeRepository : IEnumerable<ITextureItemType>
    {
        ITextureItemType this[string identifier] { get; }

        ITextureItemType this[int id] { get; }
    }
}
