/*
 * Holds every loot item keyed to entity templates from the composite and looks them up by Id with
 * a linear scan, first match wins. The indexer throws on a miss, TryGet reports it with false, and
 * the collection enumerates in composite order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class LootTableData : ILootTableData
    {
        readonly IIdentifiableLootItem<EntityTemplate>[] mLootTables;

        public LootTableData( IComposite data )
        {
            mLootTables = data.GetComponents< IIdentifiableLootItem<EntityTemplate> >().ToArray();
        }

        public IIdentifiableLootItem<EntityTemplate> this[ int id ]
        {
            get
            {
                IIdentifiableLootItem<EntityTemplate> lootTable = mLootTables.FirstOrDefault( a => a.Id == id );
                if ( lootTable == null )
                {
                    throw new ArgumentOutOfRangeException( $"LootTable with ID {id} {GameLogicIDs.GetShortPropertyName( id )} not found." );
				}

                return lootTable;
            }
        }

        public bool TryGet( int id, out IIdentifiableLootItem<EntityTemplate> lootTable  )
        {
            // The out value is null when no item matches, so check the return value before using
            // it.
            lootTable = mLootTables.FirstOrDefault( a => a.Id == id );
            return lootTable != null;
        }

        public IEnumerator<IIdentifiableLootItem<EntityTemplate>> GetEnumerator()
        {
            // Arrays implement the generic IEnumerable explicitly, so the cast is needed to get a
            // typed enumerator instead of the non-generic one.
            return ((IEnumerable<IIdentifiableLootItem<EntityTemplate>>) mLootTables).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
