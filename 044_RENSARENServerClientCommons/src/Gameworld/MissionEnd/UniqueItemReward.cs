/*
 * Mission-end reward that names a single item by its ID; Accept hands it to the visitor's overload
 * for this type.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
	public class UniqueItemReward : IUniqueItemReward
	{
		public ulong ItemId { get; set; }

		public void Accept(IAccountMetaDataRewardVisitor accountRewardVisitor)
		{
			accountRewardVisitor.Visit(this);
		}

		/// <summary>
		/// Nothing here assigns this property and its setter is private, so it stays null on every
		/// instance.
		/// </summary>
		public string GroupIdentifier { get; private set; }

		public IEnumerable<IStatisticsMessage> RewardStatisticsMessages { get; set; }
	}
}
