using System;

namespace RENSAREN.Client.Stats
{
	/// <summary>
	/// The stats of a campaign session; disposing it stops them listening to the event system.
	/// </summary>
	public interface IStatsSystem : IDisposable
	{
	}
}
