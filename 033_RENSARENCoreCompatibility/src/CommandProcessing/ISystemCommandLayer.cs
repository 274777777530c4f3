namespace RENSAREN.Core.Compatibility.CommandProcessing
{
    /// <summary>
    /// Marks the layer that commands run against at system level; the command contexts reach it
    /// through their system layer provider.
    /// </summary>
    public interface ISystemCommandLayer
    {
    }
}
