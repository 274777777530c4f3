/*
 * Indexes every entity template in the composite by Id and precomputes category arrays (player
 * agents, weapons, weapons without development-only marking, kitchen utensils, grenades, and
 * templates with a story battle component), so lookups are dictionary hits and category queries
 * return ready arrays. The constructor rejects duplicate Ids before building anything, so a built
 * instance maps each Id to exactly one template. Nothing is changed after construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class EntityDefinitionData : IEntityDefinitionData
    {
        readonly Dictionary<int, EntityTemplate> mEntities;
        readonly EntityTemplate[] mPlayerAgentTemplates;
        readonly EntityTemplate[] mWeaponTemplates;
        readonly EntityTemplate[] mNonDevWeaponTemplates;
        readonly EntityTemplate[] mKitchenUtensilTemplates;
        readonly EntityTemplate[] mGrenadeTemplates;
        readonly EntityTemplate[] mMapTemplates;

        public EntityDefinitionData( IComposite composite)
        {
            var templates = composite.GetComponents<EntityTemplate>().ToList();

            // For Ids 5, 7, 5 the counts are 2, 1, 2, so Id 5 is selected twice; the HashSet then
            // collapses it so each duplicate Id is named once. This runs before ToDictionary so
            // the error lists all duplicates by name instead of failing on the first one.
            var invalidTemplates = templates.Where( a => templates.Count(b => b.Id == a.Id) > 1 ).Select( a => a.Id );
            invalidTemplates = new HashSet<int>(invalidTemplates).ToList();
            if ( invalidTemplates.Any() )
            {
                string invalidNames = string.Join( ";", invalidTemplates.Select( GameLogicIDs.GetShortPropertyName ).ToArray() );
                
                throw new Exception( $"EntityDefinitionData.EntityDefinitionData(): More than one template with the same id exists.\n{invalidNames}" );
            }
            
            mEntities = templates.ToDictionary( e => e.Id );
            // Each category array is filtered from the dictionary values once here; a template
            // with several matching components appears in each of those arrays.
            mPlayerAgentTemplates = mEntities.Values.Where( e => e.HasComponent< IsPlayerAgentComponent>() ).ToArray();
            mWeaponTemplates = mEntities.Values.Where( e => e.HasComponent< WeaponDefinitionComponent >() ).ToArray();
            mNonDevWeaponTemplates = mEntities.Values.Where( e => e.HasComponent< WeaponDefinitionComponent >() && !e.HasComponent< DevelopmentOnlyComponent >() ).ToArray();
            mKitchenUtensilTemplates = mEntities.Values.Where( e => e.HasComponent< KitchenUtensilComponent >() ).ToArray();
            mGrenadeTemplates = mEntities.Values.Where( e => e.HasComponent< GrenadeComponent >() ).ToArray();
            mMapTemplates = mEntities.Values.Where( e => e.HasComponent< StoryBattleComponent >() ).ToArray();
        }

        public EntityTemplate this[ int id ]
        {
            get
            {
                EntityTemplate template;
                // An unknown Id throws; use TryGetTemplate when absence is expected.
                if ( !mEntities.TryGetValue( id, out template ) )
                {
                    throw new ArgumentOutOfRangeException( $"EntityDefinition with ID {id} {GameLogicIDs.GetShortPropertyName( id )} not found." );
                }

                return template;
            }
        }

        public bool TryGetTemplate(int id, out EntityTemplate template)
        {
            // On a miss, template is left as the default null from TryGetValue and false is
            // returned.
            if ( !mEntities.TryGetValue( id, out template ) )
            {
                return false;
            }

            return true;
        }
        public EntityTemplate[] GetPlayerAgentTemplates()
        {
            return mPlayerAgentTemplates;
        }

        /// <summary>
        /// The getters hand out the cached arrays themselves, so every caller sees the same
        /// instance. includeDev true returns all weapons; false drops those carrying
        /// DevelopmentOnlyComponent.
        /// </summary>
        public EntityTemplate[] GetWeaponTemplates( bool includeDev = true )
        {
            if ( includeDev )
            {
                return mWeaponTemplates;
            }
            return mNonDevWeaponTemplates;
        }

        public EntityTemplate[] GetKitchenUtensilTemplates()
        {
            return mKitchenUtensilTemplates;
        }

        public EntityTemplate[] GetGrenadeTemplates()
        {
            return mGrenadeTemplates;
        }

        public EntityTemplate[] GetMapTemplates()
        {
            return mMapTemplates;
        }

        /// <summary>
        /// Enumerates the dictionary values, not the category arrays, so each template appears
        /// once.
        /// </summary>
        public IEnumerator<EntityTemplate> GetEnumerator()
        {
            return mEntities.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
