/*
 * Indexes skill definitions from the composite by Id in a dictionary and keeps a separate array of
 * those whose SkillType is HeroSkill, both built once in the constructor. The indexer throws for
 * an unknown Id while TryGet returns false, so callers choose between failing fast and checking.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class SkillDefinitionData : ISkillDefinitionData  
    {
        readonly Dictionary<int, SkillDefinition> mSkillDefinitions; 
        readonly SkillDefinition[] mHeroSkillTemplates;

        public SkillDefinitionData( IComposite composite )
        {
            SkillDefinition[] skilldefinitions = composite.GetComponents<SkillDefinition>().ToArray();
            // ToDictionary throws ArgumentException if two definitions share an Id, which aborts
            // construction.
            mSkillDefinitions = skilldefinitions.ToDictionary( s => s.Id );
            mHeroSkillTemplates = skilldefinitions.Where( s => s.SkillType == SkillType.HeroSkill ).ToArray();
        }

        public SkillDefinition this[ int id ]
        {
            get
            {
                SkillDefinition definition;
                if ( !mSkillDefinitions.TryGetValue( id, out definition ) )
                {
                    throw new ArgumentOutOfRangeException( $"Skill with ID {id} {GameLogicIDs.GetShortPropertyName( id )} not found." );
                }
                return definition;
            }
        }

        /// <summary>
        /// Returns the same cached array on each call, in composite order.
        /// </summary>
        public SkillDefinition[] GetHeroSkillTemplates()
        {
            return mHeroSkillTemplates;
        }

        public bool TryGet( int id, out SkillDefinition skill )
        {
            return mSkillDefinitions.TryGetValue(id, out skill);
        }
    }
}
