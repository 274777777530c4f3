namespace RENSAREN.Client.Visualization.Agents.Snapshots
{
    using RENSAREN.UnityCommons.CharacterControls;

    /// <summary>
    /// Contains the most basic Character information needed for movement.
    /// </summary>
    public class CharacterViewSnapshot : IGenericVisualEntitySnapshot
    {
        /// <summary>
        /// Movement state of the character controller captured in this snapshot.
        /// </summary>
        public CharacterControllerSnapshot CharacterController;

        /// <summary>
        /// Indicator if the attached weapons are visible.
        /// </summary>
        public bool AllowEquippedWeapon;
    }
}
