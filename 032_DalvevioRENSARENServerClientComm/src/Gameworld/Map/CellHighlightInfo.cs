/*
 * Immutable holder for a cell's cover, concealment and line-of-sight values, all set once in the
 * constructor.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Client.Visualization.Picker;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
	[IgnoreForCoverage]
  public class CellHighlightInfo : ICellHighlightInfo
  {
		/// <summary>
		/// Properties have private setters, so these three values are fixed for the life of the
		/// object.
		/// </summary>
		public CellHighlightInfo(ICover cover, CellConcealmentType concealment, CellLoSBlockingType los)
		{
			Cover = cover;
			Concealment = concealment;
			LineOfSight = los;
		}

	  public ICover Cover
	  {
		  get;
		  private set;
	  }

	  public CellConcealmentType Concealment
	  {
		  get;
		  private set;
	  }

	  public CellLoSBlockingType LineOfSight
	  {
		  get;
		  private set;
	  }
  }
}
