/*
 * Answers per-level progression data from a fixed set of level entries. Requests outside the
 * configured range are clamped to the lowest or highest entry.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
	public class PlayerLevelDataLookup : IPlayerLevelDataLookup
	{
		private readonly IEnumerable<PlayerLevelData> mPlayerLevelData;

		public PlayerLevelDataLookup(IEnumerable<PlayerLevelData> playerLevelData)
		{
			mPlayerLevelData = playerLevelData;
		}

		public PlayerLevelData GetPlayerLevelData(int playerLevel)
		{
			// Min and max are recomputed by enumerating the data on every call. Example: with
			// levels 1 to 50, a request for 60 returns level 50 and a request for 0 returns level
			// 1.
			int min = GetMinLevel();
			int max = GetMaxLevel();

			if (playerLevel > max)
				return mPlayerLevelData.Single(p => p.Level == max);
			if (playerLevel <= min)
				return mPlayerLevelData.Single(p => p.Level == min);
			// Single throws when an in-range level has no entry or has several, so gaps and
			// duplicate levels in the data surface as exceptions.
			return mPlayerLevelData.Single(p => p.Level == playerLevel);
		}

		public int GetMaxLevel()
		{
			return mPlayerLevelData.MaxAotCompatible(p => p.Level);
		}

		public int GetMinLevel()
		{
			return mPlayerLevelData.MinAotCompatible(p => p.Level);
		}
	}
}
