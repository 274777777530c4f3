namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Stores current health and aether values of a spawn.
    /// </summary>
    public class SpawnStatusValueDelta
    {
        /// <summary>
        /// The parameter order is health then aether, while the assignments run the other way
        /// round; callers must pass health first.
        /// </summary>
        public SpawnStatusValueDelta(float currentHealth, float currentAether)
        {
            CurrentAether = currentAether;
            CurrentHealth = currentHealth;
        }

        #region Properties

        public float CurrentHealth { get; private set; }
        public float CurrentAether { get; private set; }

        #endregion
    }
}
