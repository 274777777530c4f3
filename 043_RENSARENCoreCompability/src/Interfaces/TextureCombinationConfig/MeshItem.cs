namespace RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig
{
    /// <summary>
    /// The mesh of a visual item and the anchor it is attached to; a null anchor means none.
    /// </summary>
    public class MeshItem
    {
        public string Name { get; set; }

        public string Anchor { get; set; }
    }
}
