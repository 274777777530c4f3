namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Collections.Generic;

    public interface ICombineTemplateRepository : IEnumerable<ICombineTemplate>
    {
        /// <summary>
        /// Gets the template with the given id or equal name. The recomended identifier is the id, because the name could be misspelled or not found.
        /// </summary>
        /// <param name="identifier">Either an identifier or an name to a template</param>
        ICombineTemplate this[string identifier] { get; }

        /// <summary>
        /// Gets the template with the given id.
        /// </summary>
        ICombineTemplate this[int identifier] { get; }
    }
}
