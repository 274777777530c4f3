namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// Tells whether the player's input is accepted: false while an action of the player runs,
    /// true again once it is over.
    /// </summary>
    public class InputEnabledMessage
    {
        public InputEnabledMessage(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }

        public bool IsEnabled { get; private set; }
    }
}
