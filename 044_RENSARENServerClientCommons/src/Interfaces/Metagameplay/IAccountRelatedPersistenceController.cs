namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// Persists account related data.
    /// </summary>
    public interface IAccountRelatedPersistenceController
    {
        /// <summary>
        /// Writes the account related state held by the implementation to storage.
        /// </summary>
        void Persist();
    }
}
