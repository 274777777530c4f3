namespace Dalvevio.Core.Compatibility
{
    using Dalvevio.Core.Compatibility.Annotations;

    /// <summary>
    /// Base of the transfer objects of entities that a service stores under a numeric id.
    /// </summary>
    [DataOnlyObject]
    public abstract class AStandardEntity
    {
        public long Id { get; set; }
    }
}
