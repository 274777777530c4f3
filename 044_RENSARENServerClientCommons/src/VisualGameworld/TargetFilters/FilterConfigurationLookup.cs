/*
 * Maps fixed filter names to shared target filter configurations, which turn an
 * IVisualActivityParameterSource into agent ids. The lookup and each configuration here are lazily
 * created singletons with private constructors, reached only through Instance. A caller passes a
 * name to Get and calls ApplyTo on the configuration it returns. None of the configurations in
 * this file read visualizationHint, and each reports SupportsVisualizationHint as false.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters
{
    public class FilterConfigurationLookup
    {
        private static FilterConfigurationLookup sInstance;
        private readonly Dictionary<string, ITargetFilterConfiguration> mConfigurationDictionary;

        public static FilterConfigurationLookup Instance {
            get
            {
                // Created on the first read of Instance and reused on every later read.
                return sInstance ?? (sInstance = new FilterConfigurationLookup());
            }
        }

        public IEnumerable<string> AvailableFilters
        {
            // Exposes the dictionary's live key collection: the ten names registered in the
            // constructor.
            get { return mConfigurationDictionary.Keys; }
        }

        private FilterConfigurationLookup ()
        {
            // Keys do not always match class names: "AllEntities" maps to the visual-entities
            // configuration and "SourceTeamAgents" to SourceTeamFilterConfiguration. A duplicate
            // key here would throw ArgumentException on the first read of Instance.
            mConfigurationDictionary = new Dictionary<string, ITargetFilterConfiguration>(new AotCompatibleComparer<string>())
            {
                {"AllEntities", AllVisualEntitiesTargetFilterConfiguration.Instance},
                {"AllDiedEntities", AllDiedEntitiesTargetFilterConfiguration.Instance},
                {"AllMovedEntities", AllMovedEntitiesTargetFilterConfiguration.Instance},
                {"AllAgents", AllAgentsTargetFilterConfiguration.Instance},
                {"AllCores", AllCoresTargetFilterConfiguration.Instance},
                {"AllAffectedAgents", AllAffectedAgentsTargetFilterConfiguration.Instance},
                {"MainTarget", MainTargetFilterConfiguration.Instance},
                {"Source", SourceFilterConfiguration.Instance},
                {"SourceTeamAgents" , SourceTeamFilterConfiguration.Instance },
                {"SourceCore", SourceCoreFilterConfiguration.Instance}              
            };
        }

        /// <summary>
        /// Unknown names return null through TryGetValue instead of throwing, so callers must check
        /// the result; a null name still makes the dictionary throw ArgumentNullException.
        /// </summary>
        public ITargetFilterConfiguration Get(string filter)
        {
            ITargetFilterConfiguration configuration;
            mConfigurationDictionary.TryGetValue(filter, out configuration);
            return configuration;
        }

    }

    /// <summary>
    /// Yields the main target id alone, or nothing when the parameter source has no main target.
    /// </summary>
    public class MainTargetFilterConfiguration : ITargetFilterConfiguration
    {
        private static MainTargetFilterConfiguration sInstance;

        private MainTargetFilterConfiguration()
        {
        }

        public static MainTargetFilterConfiguration Instance
        {
            get { return sInstance ?? ( sInstance = new MainTargetFilterConfiguration() ); }
        }

        public IEnumerable<int> ApplyTo (IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            // A new list on each call holding zero or one id: a MainTarget of 7 gives [7], and
            // null gives an empty list.
            var targetIds = new List<int>();
            int? target = parameterSource.MainTarget;
            if (target.HasValue)
                targetIds.Add(target.Value);
            
            return targetIds;
        }

        public bool SupportsVisualizationHint {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Selects the cores that belong to the source agent's team.
    /// </summary>
    public class SourceCoreFilterConfiguration : ITargetFilterConfiguration
    {
        private static SourceCoreFilterConfiguration sInstance;

        private SourceCoreFilterConfiguration()
        {
        }

        public static SourceCoreFilterConfiguration Instance
        {
            get { return sInstance ?? (sInstance = new SourceCoreFilterConfiguration()); }
        }

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            // Intersect keeps ids found in both sequences, in source-team order, without
            // duplicates. It runs lazily, reading both sources only when enumerated; for example,
            // team 3, 5, 9 with cores 9, 12 gives 9.
            return parameterSource.GetSourceTeamAgentIds().Intersect(parameterSource.AllCores, new AotCompatibleComparer<int>());
        }

        public bool SupportsVisualizationHint
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Passes the source team's agent ids through as returned by the parameter source, without
    /// filtering or copying.
    /// </summary>
    public class SourceTeamFilterConfiguration : ITargetFilterConfiguration
    {
        private static SourceTeamFilterConfiguration sInstance;

        private SourceTeamFilterConfiguration()
        {  
        }

        public static SourceTeamFilterConfiguration Instance
        {
            get { return sInstance ?? (sInstance = new SourceTeamFilterConfiguration()); }
        }

        public IEnumerable<int> ApplyTo ( IVisualActivityParameterSource parameterSource, string visualizationHint )
        {
            return parameterSource.GetSourceTeamAgentIds();
        }

        public bool SupportsVisualizationHint {
            get
            {
                return false;
            }
        }
    }

    public class SourceFilterConfiguration : ITargetFilterConfiguration
    {
        private static SourceFilterConfiguration sInstance;

        private SourceFilterConfiguration()
        {
        }

        public static SourceFilterConfiguration Instance
        {
            get { return sInstance ?? (sInstance = new SourceFilterConfiguration()); }
        }

        public IEnumerable<int> ApplyTo(IVisualActivityParameterSource parameterSource, string visualizationHint)
        {
            // A new one-element list holding the source agent id on every call.
            return new List<int> { parameterSource.Source };
        }

        public bool SupportsVisualizationHint
        {
            get
            {
                return false;
            }
        }
    }    

}
