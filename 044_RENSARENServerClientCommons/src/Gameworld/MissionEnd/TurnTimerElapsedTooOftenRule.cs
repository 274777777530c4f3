/*
 * Mission-end rule that counts, per player, how often the turn timer forced their turn to end. It
 * reports the core entity of a player whose count has passed one as the losing entity.
 * OnForcedEndTurn raises a count and ResetForcedEndTurnCountForPlayer sets it back to zero.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
	class TurnTimerElapsedTooOftenRule : AMissionEndRule
	{
		/// <summary>
		/// A player gets an entry only on their first forced end turn; the count starts at zero and
		/// is then raised to one.
		/// </summary>
		private readonly IDictionary<ulong, int> mForcedEndTurnCountsPerPlayer = new Dictionary<ulong, int>( new AotCompatibleComparer<ulong>() );

		public TurnTimerElapsedTooOftenRule( IEntitySystem entitySystem ) : base( entitySystem )
		{
		}

		public void OnForcedEndTurn( ulong playerID )
		{
			if ( !mForcedEndTurnCountsPerPlayer.ContainsKey( playerID ) )
				mForcedEndTurnCountsPerPlayer.Add( playerID, 0 );

			mForcedEndTurnCountsPerPlayer[ playerID ]++;
		}

		public void ResetForcedEndTurnCountForPlayer( ulong playerID )
		{
			if ( !mForcedEndTurnCountsPerPlayer.ContainsKey( playerID ) )
				return;

			// Players without an entry are not added with zero; they stay absent.
			mForcedEndTurnCountsPerPlayer[ playerID ] = 0;
		}

		protected override Agent GetLosingCoreEntity( IEnumerable<Agent> allCoreEntities, ICommandContext context )
		{
			var losingPlayerID = GetLosingPlayer();

			if ( !losingPlayerID.HasValue )
				return null;

			// SingleOrDefault throws if more than one core entity carries the losing player's ID.
			return allCoreEntities.SingleOrDefault( coreEntity => coreEntity.PlayerID == losingPlayerID );
		}

		private ulong? GetLosingPlayer()
		{
			foreach ( var pair in mForcedEndTurnCountsPerPlayer )
			{
				// Two forced ends without a reset lose: counts 1 then 2 return this player. If
				// several players pass the limit, the first one met in dictionary order is
				// returned.
				if ( pair.Value > 1 )
					return pair.Key;
			}

			return null;
		}
	}
}
