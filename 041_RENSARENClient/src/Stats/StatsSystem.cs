/*
 * Creates the three kill-stat trackers and registers each with the event system on construction,
 * so they receive death events until Dispose unregisters the same instances.
 */
using System.Collections.Generic;
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;

namespace RENSAREN.Client.Stats
{
	public class StatsSystem : IStatsSystem
	{
		private readonly IEventSystem mEventSystem;

		private readonly List<AnStat> mStats = new List<AnStat>();

		public StatsSystem(IPlatform platform, IEventSystem eventSystem, IGameData gameData)
		{
			mEventSystem = eventSystem;
			mStats.Add(new EnemyKilledStat(platform));
			mStats.Add(new StealthKilledStat(platform, gameData));
			mStats.Add(new ExplosiveKilledStat(platform, gameData));

			// Dispose walks this same list, so every stat added to mStats is both registered here
			// and unregistered later.
			foreach (var stat in mStats)
			{
				mEventSystem.Register(stat);
			}
		}

		public void Dispose()
		{
			foreach (var stat in mStats)
			{
				mEventSystem.Unregister(stat);
			}
		}
	}
}
