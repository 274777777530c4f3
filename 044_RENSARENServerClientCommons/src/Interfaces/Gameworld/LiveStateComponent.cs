/*
 * Tracks an agent's current and previous health, so a death is reported only on the update where
 * health first reaches zero.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class LiveStateComponent
    {
        public int CurrentHealth { get; private set; }
        public int PreviousHealth { get; private set; }

        public LiveStateComponent(int initialHealth) {
            CurrentHealth = initialHealth;
            PreviousHealth = initialHealth;
        }

        public void Update(int newHealth) {
            PreviousHealth = CurrentHealth;
            CurrentHealth = newHealth;
        }


        /// <summary>
        /// For example, health 10 followed by Update(0) gives true, and a second Update(0) gives
        /// false; health below zero never counts.
        /// </summary>
        public bool DidAgentDie() {
            return (CurrentHealth == 0) && (PreviousHealth > 0);
        }
    }
}
