/*
 * A cost base class whose composite adapter picks the activity's source.
 */
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public abstract class ASourceCost : ACompositeCost
	{
		protected ASourceCost(ulong id) : base(id)
		{
		}

		/// <summary>
		/// Returns the shared SourceAdapter instance, so subclasses charge the source composite.
		/// </summary>
		protected override IContextToIdentifiableCompositeAdapter<ActivityParameters> CompositeAdapter
		{
			get { return SourceAdapter.Instance; }
		}
	}
}
