/*
 * Declares a sealed exception type marked serializable, with the usual empty, message-only and
 * message-plus-cause constructors and a private constructor that rebuilds an instance from
 * serialized data.
 */
namespace Dalvevio.ChatAndFriends.Client.Api.Interfaces
{
  using Dalvevio.Core.Compatibility.Annotations;
  using Dalvevio.Core.Compatibility.Annotations.ReSharper;
  using Exception = System.Exception;
  using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
  using StreamingContext = System.Runtime.Serialization.StreamingContext;

  /// <summary>
  /// The Serializable marking pairs with the private deserialization constructor below, which hands
  /// the stored state back to the base Exception.
  /// </summary>
  [MeansNoUnitTestsNeeded]
  [System.Serializable]
  public sealed class ChatAndFriendsException : Exception
  {
    #region Constructors and Destructors

    [PublicAPI]
    public ChatAndFriendsException()
    {
    }

    public ChatAndFriendsException(string message)
      : base(message)
    {
    }

    /// <summary>
    /// The inner exception is kept as InnerException, so a wrapped failure's original cause stays
    /// reachable.
    /// </summary>
    public ChatAndFriendsException(string message, Exception inner)
      : base(message, inner)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Used for deserialization
    /// </summary>
    /// <param name="info"> The info. </param>
    /// <param name="context"> The context. </param>
    private ChatAndFriendsException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    #endregion
  }
}
