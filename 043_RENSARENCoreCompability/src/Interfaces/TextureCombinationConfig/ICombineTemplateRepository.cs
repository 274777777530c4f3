/*
 * Enumerable collection of combine templates, looked up either by string identifier or by int
 * identifier.
 */
using System.Collections;
using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    public interface ICombineTemplateRepository : IEnumerable<ICombineTemplate>
    {
        ICombineTemplate this[string identifier] { get; }

        ICombineTemplate this[int identifier] { get; }
    }
}
