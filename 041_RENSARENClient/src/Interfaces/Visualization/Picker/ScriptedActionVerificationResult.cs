namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    /// <summary>
    /// Whether a scripted mission step allows a player action; when not, Reason holds the
    /// translated text to show.
    /// </summary>
    public class ScriptedActionVerificationResult
    {
        public bool Value { get; set; }

        public string Reason { get; set; }
    }
}
