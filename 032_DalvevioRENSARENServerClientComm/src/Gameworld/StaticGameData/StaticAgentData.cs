/*
 * Wraps raw agent data and lazily reads its entity templates from CharacterData the first time any
 * lookup runs, caching them in a list. Lookups are linear scans by Id or by InternalName and
 * return null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public class StaticAgentData : IAgentData
    {
        readonly AgentData mRawData;

        IList<EntityTemplate> mAgentTemplates;

        public StaticAgentData( AgentData rawData )
        {
            mRawData = rawData;
        }
        
        public EntityTemplate this[ int templateId ]
        {
            get
            {
                // A miss logs a warning and returns null rather than throwing, so callers must
                // handle null.
                var result = AgentTemplates.FirstOrDefaultAotCompatible( template => template.Id == templateId );
                if ( result == null )
                {
                    global::RENSAREN.Core.Compatibility.Logging.Logger.Debug.Warning( "StaticAgentData.this[]: Fallback Template was not found!" );
                }

                return result;
            }
        }

        public EntityTemplate this[ string templateName ]
        {
            // Unlike the Id indexer, a name miss returns null without logging.
            get { return AgentTemplates.FirstOrDefaultAotCompatible( template => template.InternalName == templateName ); }
        }

        public IEnumerable<EntityTemplate> AgentTemplates
        {
            get
            {
                // Filled only once; later calls reuse the cached list.
                if ( mAgentTemplates == null )
                {
                    mAgentTemplates = mRawData.CharacterData.GetComponents<EntityTemplate>().ToList();
                }

                return mAgentTemplates;
            }
        }
    }
}
