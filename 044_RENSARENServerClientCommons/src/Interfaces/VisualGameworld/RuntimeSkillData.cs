/*
 * Gives one view of a skill by combining its static skill data, its activity presentation data and
 * a dryrunner. Prefabs, the internal name and the visual activity are read through from the
 * presentation data, while the area and tile flags come from the skill data. Prediction and
 * availability questions are forwarded to the dryrunner with the skill's id filled in. Nothing is
 * cached, so each property reflects the wrapped objects at the moment it is read.
 */
#region Using

using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  public class RuntimeSkillData
  {
    #region Members

    private readonly ISkillData mSkillData;
    private readonly ActivityPresentationData mActivityPresentationData;
    private readonly IActivityDryrunner mActivityDryrunner;
    /// <summary>
    /// Set once in the constructor through the private setter; no member here changes it later.
    /// </summary>
    private int mSerialId;

    #endregion

    #region Constructors

    public RuntimeSkillData(ISkillData skillData, ActivityPresentationData activityPresentationData, IActivityDryrunner activityDryrunner, int serialID)
    {
      SerialId = serialID;
      mSkillData = skillData;
      mActivityPresentationData = activityPresentationData;
      mActivityDryrunner = activityDryrunner;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Taken from the presentation data's ulong id and narrowed to int, not from the skill data's
    /// Id.
    /// </summary>
    public int Id
    {
      get
      {
        return (int)mActivityPresentationData.Id;
      }
    }

    public int SerialId
    {
      get { return mSerialId; }
      private set { mSerialId = value; }
    }

    public string InternalName
    {
      get
      {
        return mActivityPresentationData.InternalName;
      }
    }

    public bool IsAreaOfEffectSkill
    {
      get
      {
        return mSkillData.IsAreaEffect;
      }
    }

    public bool TargetsTile
    {
      get
      {
        return mSkillData.TargetsTile;
      }
    }

    public string OutlinePrefab
    {
      get
      {
        return mActivityPresentationData.OutlinePrefab;
      }
    }

    public string AvailableTargetPrefab
    {
      get
      {
        return mActivityPresentationData.AvailableTargetPrefab;
      }
    }

    public string AreaOfEffectValidPrefab
    {
      get
      {
        return mActivityPresentationData.AreaOfEffectValidPrefab;
      }
    }

    /// <summary>
    /// The property name is spelled InValid, but it reads the presentation data's
    /// AreaOfEffectInvalidPrefab.
    /// </summary>
    public string AreaOfEffectInValidPrefab
    {
      get
      {
        return mActivityPresentationData.AreaOfEffectInvalidPrefab;
      }
    }

    public string AreaOfEffectAnchorPrefab
    {
      get
      {
        return mActivityPresentationData.AreaOfEffectAnchorPrefab;
      }
    }

    public string VisualActivity
    {
      get
      {
        return mActivityPresentationData.VisualActivity;
      }
    }
    #endregion

    #region Methods

     /// <summary>
     /// Entity-targeted overload: asks the dryrunner about the activity identified by the
     /// presentation id, passing the agent, the target entity and the cache straight through.
     /// </summary>
     public ActivityResult Dryrun(int agentId, int targetId, ICalculationCache cache)
     {
       return mActivityDryrunner.DryrunActivity(mActivityPresentationData.Id, agentId, targetId, cache);
     }

     /// <summary>
     /// Tile-targeted overload; it takes a grid position instead of a target id and passes no
     /// cache.
     /// </summary>
     public ActivityResult Dryrun(int agentId, IntVector2D targetPosition)
     {
       return mActivityDryrunner.DryrunActivity(mActivityPresentationData.Id, agentId, targetPosition);
     }

     /// <summary>
     /// Passes the skill's Id, widened back to ulong, together with the given id.
     /// </summary>
     public bool IsSkillActivatable(int id)
     {
       return mActivityDryrunner.IsSkillActivatable((ulong)Id, id);
     }

     public bool IsCoreActive(int id)
     {
       return mActivityDryrunner.IsCoreActive(id);
     }

     /// <summary>
     /// Valid only for aether shells: any other skill throws InvalidOperationException before the
     /// dryrunner is asked. Unlike the other queries, it passes the skill data's Id, not the
     /// presentation id.
     /// </summary>
     public bool IsAetherShellAvailable(int coreId)
     {
       if (!mSkillData.IsAetherShell) throw new System.InvalidOperationException(string.Format("IsAetherShellAvailable can be used only for aether shells, but skill with ID {0} is not an aether shell.", mSkillData.Id));

       return mActivityDryrunner.IsAetherShellAvailable(mSkillData.Id, coreId);
     }

     public bool IsAetherShell()
     {
       return mSkillData.IsAetherShell;
     }

    /// <summary>
    /// Exposes the wrapped skill data itself, so callers can reach fields that this class does not
    /// mirror.
    /// </summary>
    public ISkillData StaticData
     {
       get
       {
         return mSkillData;
       }
     }
    #endregion
  }
}
