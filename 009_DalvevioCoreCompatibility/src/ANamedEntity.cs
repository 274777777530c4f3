namespace Dalvevio.Core.Compatibility
{
    using Dalvevio.Core.Compatibility.Annotations;

    /// <summary>
    /// A stored entity that also carries a name, by which callers look it up.
    /// </summary>
    [DataOnlyObject]
    public abstract class ANamedEntity : AStandardEntity
    {
        public string Name { get; set; }
    }
}
