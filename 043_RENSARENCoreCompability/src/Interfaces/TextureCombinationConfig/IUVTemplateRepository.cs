/*
 * Enumerable collection of UV templates, looked up either by string identifier or by int
 * identifier.
 */
using System.Collections;
using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    public interface IUVTemplateRepository : IEnumerable<IUVTemplate>
    {
        IUVTemplate this[string identifier] { get; }
        IUVTemplate this[int identifier] { get; }
    }
}
