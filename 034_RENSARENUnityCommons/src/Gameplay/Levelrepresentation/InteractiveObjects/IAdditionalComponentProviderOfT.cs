namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects {
    /// <summary>
    /// Names the kind of component a provider creates. Exporters and spawn points only ask for the
    /// non-generic interface, so each provider is still found by it.
    /// </summary>
    public interface IAdditionalComponentProvider<TComponent> : IAdditionalComponentProvider {
    }
}
