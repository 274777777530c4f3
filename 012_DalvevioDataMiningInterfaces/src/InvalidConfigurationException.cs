namespace Dalvevio.DataMining.Interfaces
{
  using Exception = System.Exception;

  /// <summary>
  /// Raised when the data mining configuration names a setting value that is not supported (e.g. an
  /// unknown network sender type).
  /// </summary>
  public sealed class InvalidConfigurationException : Exception
  {
    public InvalidConfigurationException(string message)
      : base(message)
    {
    }
  }
}
