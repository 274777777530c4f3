/*
 * Groups the movements for one entity, keyed by int, together with fall-down and squash flags. The
 * entity id is fixed at construction through a private setter. The constructor also creates the
 * empty Movements dictionary, so it is not null after construction unless code in this assembly
 * replaces it.
 */
#region Using

using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines
{
  public class ForcedMovementConfiguration
  {
    #region Members

    private bool mIncludesFallDown;
    private bool mIncludesSquash;
    private int mEntityId;
    private Dictionary<int, TimelineEntityMovement> mMovements;

    #endregion

    #region Properties

    public bool IncludesFallDown
    {
      get
      {
        return mIncludesFallDown;
      }

      set
      {
        mIncludesFallDown = value;
      }
    }

    public bool IncludesSquash
    {
      get
      {
        return mIncludesSquash;
      }

      set
      {
        mIncludesSquash = value;
      }
    }

    public int EntityId
    {
      get
      {
        return mEntityId;
      }

      private set
      {
        mEntityId = value;
      }
    }

    public Dictionary<int, TimelineEntityMovement> Movements
    {
      get
      {
        return mMovements;
      }
      // Internal, so code outside this assembly can edit the dictionary's contents but cannot swap
      // in another dictionary.
      internal set
      {
        mMovements = value;
      }
    }

    #endregion

    #region Constructors

    public ForcedMovementConfiguration(int entityId)
    {
      EntityId = entityId;
      // Built with AotCompatibleComparer<int> instead of the default comparer; keep the same
      // comparer when creating or replacing this dictionary.
      Movements = new Dictionary<int, TimelineEntityMovement>(new AotCompatibleComparer<int>());
    }

    #endregion
  }
}
