namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
    using System.Collections.Generic;
    using System.Xml.Linq;

    public interface IUVTemplate : IEnumerable<IUVRegion>
    {
        int Id { get; }

        /// <summary>
        /// Gets the name of the UVRegion, for identification within repository
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the recommended combination stack for this uv region
        /// </summary>
        ICombineTemplate CombineLayers { get; }
        
        IUVRegion this[int id] { get; }

        /// <summary>
        /// Combine templates are passed in so the recommended stack can be resolved by reference
        /// while loading.
        /// </summary>
        void LoadFromXml(XElement element, ICombineTemplateRepository combineTemplates);

        XElement Save();
    }
}
