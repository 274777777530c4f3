/*
 * Holds a soft-currency amount and its group identifier as a mission-end reward; Accept hands it
 * to the visitor's overload for this type.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
	public class SoftCurrencyReward : ISoftCurrencyReward
	{
		public long SoftCurrencyRewardValue { get; set; }

		public void Accept( IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor )
		{
			accountMetaDataRewardVisitor.Visit( this );
		}

		public string GroupIdentifier { get; set; }

		/// <summary>
		/// SoftCurrencyCalculation does not set this, so it stays null unless a caller assigns it.
		/// </summary>
		public IEnumerable<IStatisticsMessage> RewardStatisticsMessages { get; set; }
	}
}
