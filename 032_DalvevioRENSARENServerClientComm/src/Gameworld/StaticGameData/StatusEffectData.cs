/*
 * Keeps every StatusEffectComponent from the composite in an array and finds one by Id with a
 * linear scan, taking the first match.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class StatusEffectData : IStatusEffectData
    {
        readonly StatusEffectComponent[] mStatusEffectsComponent;
        public StatusEffectData( IComposite data )
        {
            // ToArray copies the components once, so later changes to the composite are not seen
            // here.
            mStatusEffectsComponent = data.GetComponents<StatusEffectComponent>( ).ToArray( );
        }

        public StatusEffectComponent this[ int id ]
        {
            get
            {
                // A miss throws ArgumentOutOfRangeException naming the Id; TryGet below does the
                // same search without throwing.
                StatusEffectComponent statusEffectComponent = mStatusEffectsComponent.FirstOrDefault( a => a.Id == id );
                if ( statusEffectComponent == null )
                {
                    throw new ArgumentOutOfRangeException( $"Status Effect with ID {id} {GameLogicIDs.GetShortPropertyName( id )} not found." );
				}

                return statusEffectComponent;
            }
        }

        public bool TryGet( int id, out StatusEffectComponent statusEffectComponent )
        {
            // On a miss the out value is null and false is returned.
            statusEffectComponent = mStatusEffectsComponent.FirstOrDefault( a => a.Id == id );
            return statusEffectComponent != null;
        }
    }
}
