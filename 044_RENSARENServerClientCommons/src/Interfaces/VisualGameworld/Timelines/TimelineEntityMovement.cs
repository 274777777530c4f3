/*
 * Describes one timeline movement as an end position plus a visualization hint string; the
 * constructor sets both through the public setters, so both stay writable afterwards and neither
 * is checked.
 */
#region Using

using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines
{
  public class TimelineEntityMovement
  {
    #region Members

    private Vector2D mEndPosition;
    private string mVisualizationHint;

    #endregion

    #region Constructors

    public TimelineEntityMovement(Vector2D endPosition, string visualizationHint)
    {
      EndPosition = endPosition;
      VisualizationHint = visualizationHint;
    }

    #endregion

    #region Properties

    public Vector2D EndPosition
    {
      get
      {
        return mEndPosition;
      }

      set
      {
        mEndPosition = value;
      }
    }

    public string VisualizationHint
    {
      get
      {
        return mVisualizationHint;
      }

      set
      {
        mVisualizationHint = value;
      }
    }
    #endregion
  }
}
