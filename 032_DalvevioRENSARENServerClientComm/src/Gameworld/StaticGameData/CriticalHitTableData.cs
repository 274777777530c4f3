/*
 * Gathers every critical-hit loot item from the composite into an array once, at construction, and
 * then serves lookups by Id with a linear scan that returns the first match.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class CriticalHitTableData : ICriticalHitTableData
    {
        readonly IIdentifiableLootItem<CriticalHit>[] mLootTables;

        public CriticalHitTableData( IComposite data )
        {
            mLootTables = data.GetComponents<IIdentifiableLootItem<CriticalHit>>().ToArray();
        }

        public IIdentifiableLootItem<CriticalHit> this[ int id ]
        {
            get
            {
                IIdentifiableLootItem<CriticalHit> lootTable = mLootTables.FirstOrDefault( a => a.Id == id );
                // A missing Id always throws rather than returning null; the message adds the
                // short name for the Id so the bad reference is easier to find.
                if ( lootTable == null )
                {
                    throw new ArgumentOutOfRangeException( $"LootTable with ID {id} {GameLogicIDs.GetShortPropertyName( id )} not found." );
				}

                return lootTable;
            }
        }
    }
}
