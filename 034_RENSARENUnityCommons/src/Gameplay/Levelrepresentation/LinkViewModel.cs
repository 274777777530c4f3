using System;
using RENSAREN.Core.Compatibility.Coverage;


using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using UnityEngine;



namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  public class LinkViewModel : IGameLogicParameters
  {
    public CellConcealmentType Concealment;
    public float ConcealmentHeight;
    public CellCoverType Cover;
    public float CoverHeight;

    public CellCutCornerType CutCorner;
    public float Height;
    public float ClosestFromCellHeight;
    public HeightConquerType HeightConquer;
    public HeightData<CellLoSBlockingType> LineOfSightData;
    public CellWalkableType Walkability;

    /// <summary>
    /// Copies only the type values. Heights and LineOfSightData keep 0 and null until Reset or a
    /// merge.
    /// </summary>
    public LinkViewModel(IGameLogicParameters gameLogicParameters) {
      Cover = gameLogicParameters.Cover;
      Walkability = gameLogicParameters.Walkability;
      CutCorner = gameLogicParameters.CutCorner;
      Concealment = gameLogicParameters.Concealment;
      HeightConquer = gameLogicParameters.HeightConquer;
    }

    CellCoverType IGameLogicParameters.Cover => Cover;
    CellWalkableType IGameLogicParameters.Walkability => Walkability;

    /// <summary>
    /// Always throws, including through the interface. Use LineOfSightData instead.
    /// </summary>
    public CellLoSBlockingType LineOfSight {
      get {
        throw new NotImplementedException();
      }
    }

    CellCutCornerType IGameLogicParameters.CutCorner => CutCorner;
    CellConcealmentType IGameLogicParameters.Concealment => Concealment;
    HeightConquerType IGameLogicParameters.HeightConquer => HeightConquer;

    public void Reset() {
      Cover = CellCoverType.NoCover;
      // Unassigned is the weakest walkability, so any Walkable or NotWalkable merged later overrides it.
      Walkability = CellWalkableType.Unassigned;
      CutCorner = CellCutCornerType.NotAllowed;
      Concealment = CellConcealmentType.None;
      HeightConquer = HeightConquerType.Default;

      // -9999 sits below any real height, so the first merged height always wins Max and
      // comparisons.
      Height = -9999f;
      ClosestFromCellHeight = -9999f;
      ConcealmentHeight = -9999f;
      CoverHeight = -9999f;
      LineOfSightData = new HeightData<CellLoSBlockingType>();
    }

    private void InitLosData() {
      if (LineOfSightData == null) {
        LineOfSightData = new HeightData<CellLoSBlockingType>();
      }
    }

    /// <summary>
    /// Height keeps the highest value seen. ClosestFromCellHeight only takes walkable layers within
    /// 0.75 of the cell height.
    /// </summary>
    public void MergeHeight(float height, float cellHeight, CellWalkableType walkability) {
      if (height > Height) {
        Height = height;
      }

      if (walkability == CellWalkableType.NotWalkable) {
        return;
      }

      // Height Delta: How much the height differs from the tile-height
      var heightDelta = Mathf.Abs(height - cellHeight);
      if (heightDelta > 0.75f) {
        return;
      }

      // Current Height Delta: How much the current maintained height differs from
      // the tile-height
      var currentHeightDelta = Mathf.Abs(ClosestFromCellHeight - cellHeight);

      // Making it somewhat more important to use the height of the ceiling for
      // a peek at it
      if (height > ClosestFromCellHeight) {
        // The +0.1 bias favours the higher candidate. With cell 1.0, current 0.8 and new 1.2, the
        // deltas are 0.2 against 0.3, so 1.2 is taken.
        currentHeightDelta += 0.1f;
      } else {
        heightDelta += 0.1f;
      }

      if (heightDelta < currentHeightDelta) {
        ClosestFromCellHeight = height;
      }
    }

    /// <summary>
    ///   Merges the meta information the mesh contains into the current
    ///   link representation
    /// </summary>
    public void MergeWith(IGameLogicParameters parameters, float topDownHeight, float bottomUpHeight) {
      // LineOfSight
      InitLosData();

      // Only IsBlocking is recorded. Other values are not added.
      if (parameters.LineOfSight == CellLoSBlockingType.IsBlocking) {
        LineOfSightData.Add(parameters.LineOfSight, topDownHeight, bottomUpHeight);
      }

      // Walking
      switch (parameters.Walkability) {
        // "NotWalkable" has a higher priority than any other value, since
        // we do not want the overall result to have the same
        // value as any other layer if it is not walkable on
        // at least 1 layer.
        //
        // However, for the possibility of placing the avatar during a
        // movement process, we do need this value.
        case CellWalkableType.NotWalkable:
          Walkability = CellWalkableType.NotWalkable;
          break;
        // "Walkable" will overpower "Unassigned" since we always
        // want to walk first instead of jumping.
        case CellWalkableType.Walkable:
          Walkability = Walkability != CellWalkableType.NotWalkable
            ? CellWalkableType.Walkable
            : CellWalkableType.NotWalkable;
          break;
        // A tile that is "Unassigned" will not check the other
        // stack while any other value has a higher priority
        case CellWalkableType.Unassigned:
          break;
      }

      // CutCorner
      CutCorner = parameters.CutCorner == CellCutCornerType.Allowed
        ? parameters.CutCorner
        : CutCorner;

      // Cover
      var heightofCover = parameters.Cover;

      // The last cover type other than NoCover wins. CoverHeight keeps the highest top-down height.
      if (heightofCover != CellCoverType.NoCover) {
        Cover = parameters.Cover;
        CoverHeight = Mathf.Max(CoverHeight, topDownHeight);
      }

      // Concealment
      var heightOfConcealment = parameters.Concealment;
      // Works like cover: the last type other than None wins and the height keeps its maximum.
      if (heightOfConcealment != CellConcealmentType.None) {
        Concealment = parameters.Concealment;
        ConcealmentHeight = Mathf.Max(ConcealmentHeight, topDownHeight);
      }

      // HeightConquer
      HeightConquer = parameters.HeightConquer == HeightConquerType.Ladder ? parameters.HeightConquer : HeightConquer;
    }

    /// <summary>
    /// The link gets this same LineOfSightData instance, so later merges show in the link too.
    /// </summary>
    public Link CreateSerializableLink(int id, DirectionType direction) {
      return new Link {
        CellId = id,
        CoverType = Cover,
        WalkableType = Walkability,
        CutCorner = CutCorner,
        Concealment = Concealment,
        HeightConquer = HeightConquer,
        Direction = direction,

        Height = Height,
        ClosestHeightToFromCellHeight = ClosestFromCellHeight,
        LineOfSightData = LineOfSightData,
        ConcealmentHeight = ConcealmentHeight
      };
    }
  }
}
