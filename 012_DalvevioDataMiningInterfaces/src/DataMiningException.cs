namespace Dalvevio.DataMining.Interfaces
{
  using Exception = System.Exception;

  /// <summary>
  /// Raised when a data mining server call fails; the message is the one the server gave.
  /// </summary>
  public sealed class DataMiningException : Exception
  {
    public DataMiningException(string message)
      : base(message)
    {
    }
  }
}
