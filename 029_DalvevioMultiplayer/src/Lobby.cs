using System.Collections.Generic;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.Multiplayer
{
  /// <summary>
  /// A lobby holds informations about all connected users.
  /// </summary>
  public abstract class Lobby
  {
    #region properties

    public string Name { get; protected set; }

    public MultiplayerUserId Owner { get; set; }

    public abstract int MemberCount { get; }

    public abstract List<MultiplayerUser> Members { get; }

    /// <summary>
    /// Returns i-th guest in the lobby.
    /// </summary>
    public MultiplayerUser Guest(int index)
    {
      // Counts only non-owner members, so index 0 is the first guest in Members order even when
      // the owner is listed first.
      int current = 0;
      foreach (MultiplayerUser user in Members)
      {
        if (user.Id != Owner)
        {
          if (index == current)
            return user;
          current++;
        }
      }
      // Also reached for a negative index or one at or past the guest count.
      return null;
    }
    #endregion

    #region constructor

    protected Lobby(string name, MultiplayerUserId owner)
    {
      Name = name;
      Owner = owner;
    }

    public override string ToString()
    {
      return Name;
    }
    #endregion

    #region public

    /// <summary>
    /// Writes information into the lobby. e.g. write information about selected map so that all other player can
    /// read this information.
    /// </summary>
    public void SetLobbyData<TMsg>(string key, TMsg data)
    {
      // Values are stored as FullSerializer text so any serializable type fits the string
      // key/value store.
      string serializedData = fsDefaultSerializer.Serialize(typeof(TMsg), data);
      WriteLobbyData(key, serializedData);
    }

    /// <summary>
    /// Reads information from the lobby. e.g. selected map by the selected client.
    /// </summary>
    public bool GetLobbyData<TMsg>(string key, ref TMsg data)
    {
      string serializedData = ReadLobbyData(key);

      // Null or empty means the key was never written or the subclass does not store lobby data;
      // data is left unchanged.
      if (string.IsNullOrEmpty(serializedData))
        return false;

      try
      {
        // On a parse or type error the exception is logged, false is returned and data keeps its
        // previous value.
        data = (TMsg)fsDefaultSerializer.Deserialize(typeof(TMsg), serializedData);
        return true;
      }
      catch (System.Exception e)
      {
        Logger.Default.Error(e.ToString());
      }

      return false;
    }

    /// <summary>
    /// Flag for establishing whether Lobby has a Host or not
    /// </summary>
    /// <returns>True if Lobby has a host and false if not.</returns>
    public bool HasHost()
    {
      // Owner may have left while still recorded as Owner, so membership is checked rather than
      // assumed.
      foreach (MultiplayerUser user in Members)
      {
        if (user.Id == Owner)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// MultiplayerUser that is Host of the Lobby.
    /// If Lobby doesn't have Host it will be null.
    /// </summary>
    public MultiplayerUser Host
    {
      get
      {
        foreach (MultiplayerUser user in Members)
        {
          if (user.Id == Owner)
          {
            return user;
          }
        }
        return null;
      }
    }
    #endregion

    #region public

    /// <summary>
    /// Writes data about the member itself. E.g. the ready state. This data can be readed by all other members of the lobby.
    /// </summary>
    public void SetMemberData<TMsg>(string key, TMsg data)
    {
      // Written for the local member only; other members read it through GetMemberData with this
      // member.
      string serializedData = fsDefaultSerializer.Serialize(typeof(TMsg), data);
      WriteMemberData(key, serializedData);
    }

    /// <summary>
    /// Reads data about a member. E.g. read the ready state of another member.
    /// </summary>
    public bool GetMemberData<TMsg>(MultiplayerUser member, string key, ref TMsg data)
    {
      string serializedData = ReadMemberData(member, key);
	  // Relies on ReadMemberData returning an empty string, not null, for a missing key; a null
	  // here would throw.
	  if (serializedData.Length == 0)
		  return false;
	  
	  try 
	  {
		data = (TMsg) fsDefaultSerializer.Deserialize(typeof (TMsg), serializedData);
		return true;
	  }
	  catch (System.Exception e) 
	  {
			Logger.Default.Error(e.ToString()); 
	  }

      return false;
    }
    #endregion

    #region methods

    protected virtual void WriteLobbyData(string key, string value)
    {
      // implementing is optional
    }

    /// <summary>
    /// Default returns null, so GetLobbyData reports false when not overridden.
    /// </summary>
    protected virtual string ReadLobbyData(string key)
    {
      // implementing is optional
      return null;
    }

    protected virtual void WriteMemberData(string key, string value)
    {
      // implementing is optional
    }

    /// <summary>
    /// Default returns an empty string, which GetMemberData treats as no data.
    /// </summary>
    protected virtual string ReadMemberData(MultiplayerUser member, string key)
    {
      // implementing is optional
      return string.Empty;
    }
    #endregion
  }
}
