namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  /// <summary>
  /// Whether a player action may be taken; when not, Reason may tell why.
  /// </summary>
  public class ActionVerificationResult
  {
    public bool Value { get; set; }

    public string Reason { get; set; }
  }
}
