/*
 * Enumerable set of UV templates, looked up by a string or an integer identifier.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Collections.Generic;

    public interface IUVTemplateRepository : IEnumerable<IUVTemplate>
    {
        IUVTemplate this[string identifier] { get; }

        IUVTemplate this[int identifier] { get; }
    }
}
