/*
 * Stores the shared per-player matchmaking data in plain fields behind read/write properties with
 * no validation. That data is the name, mission loadout, match type, core spawn info, account
 * metagameplay data and numeric ID. Subclasses supply the avatar icon. They also define how
 * clients are added and how a loadout is initialised for a team.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;


namespace RENSAREN.ServerClientCommons.Interfaces.Matchmaking {
  public abstract class APlayer : IPlayer {


    #region members

    string mName;
    Loadout mMissionLoadout;
    MatchType mMatchType;
    CoreSpawnInfo mCoreSpawnInfo;
    IAccountMetagameplayData mAccountMetagameplayData;
    ulong mID;
    #endregion


    #region construction

    /// <summary>
    /// Protected, so only subclasses construct it. It sets nothing, so every field holds null or
    /// zero until assigned.
    /// </summary>
    protected APlayer () {
    }

    #endregion


    #region IPlayer implementation

    public string Name {
      get {
        return mName;
      }
      set {
        mName = value;
      }
    }


    public Loadout MissionLoadout {
      get {
        return mMissionLoadout;
      }
      set {
        mMissionLoadout = value;
      }
    }


    public MatchType MatchType {
      get {
        return mMatchType;
      }
      set {
        mMatchType = value;
      }
    }


    public CoreSpawnInfo CoreSpawnInfo {
      get {
        return mCoreSpawnInfo;
      }
      set {
        mCoreSpawnInfo = value;
      }
    }

    public abstract string AvatarIcon { get; set; }


    public IAccountMetagameplayData AccountMetagameplayData {
      get {
        return mAccountMetagameplayData;
      }
      set {
        mAccountMetagameplayData = value;
      }
    }



    public ulong ID {
      get {
        return mID;
      }
      set {
        mID = value;
      }
    }


    /// <summary>
    /// Left to subclasses; the base class has no field for clients.
    /// </summary>
    public abstract void AddClient ( IClientFactory clientFactory );


    public abstract void InitLoadout ( IPlayerInitializer playerInitializer, int teamID );


    #endregion

  }
  

}
