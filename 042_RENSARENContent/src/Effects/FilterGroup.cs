using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.ServerClientCommons.VisualGameworld.TargetFilters;
using RENSAREN.UnityCommons.Interfaces.Effects;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// One filter entry, which defaults to the first available filter name when the object is
    /// created.
    /// </summary>
    [System.Serializable]
    public class FilterConfiguration
    {
        [UsedImplicitly]
        public string Filter;

        [UsedImplicitly]
        public string VisualizationHint = "Undefined";

        public FilterConfiguration()
        {
            // Throws if the lookup has no filters at all.
            Filter = FilterConfigurationLookup.Instance.AvailableFilters.First();
        }
    }

    [System.Serializable]
    public class FilterGroup : MonoBehaviour, IFilterGroup
    {
        [UsedImplicitly]
        [SerializeField] 
        public List<FilterConfiguration> Includes;
        
        [UsedImplicitly]
        [SerializeField] 
        public List<FilterConfiguration> Excludes ;
    }

    /// <summary>
    /// Class that can apply and manage the filters as defined in the class FilterGroup.
    /// </summary>
    public static class FilterManagment
    {
        /// <summary>
        /// This method takes an instance of a FilterGroup, processes it and stores the result of the filtering in the given VisualActivityParameters instance's FilteredTargets 
        /// </summary>
        /// <param name="filterGroup">The FilterGroup class instance that defines the rules for the filtering procedure.</param>
        /// <param name="environment">The VisualActivityParameters that are passed by the TargetFilters via the ApplyTo method of the TargetFilterConfigurations and also contain the target list that is supposed to be filtered.</param>
        public static void ProcessFilterGroup(FilterGroup filterGroup, VisualActivityParameters environment)
        {
            // Each group is processed at most once per environment; a second call keeps the cached
            // result, and a null group leaves nothing stored.
            if (filterGroup == null || environment.FilteredTargets.ContainsKey(filterGroup)) return;

            // Starts empty, so a group with no working include gives an empty result no matter
            // what the excludes say.
            var currentTargetIDs = new List<int>(); 
            foreach (var f in filterGroup.Includes)
            {
                ITargetFilterConfiguration filterConfiguration = FilterConfigurationLookup.Instance.Get(f.Filter);

                // Unknown filter names are skipped with a warning instead of failing the whole
                // group.
                if (filterConfiguration == null)
                {
                    Debug.LogWarning(string.Format("No filter found! Ignoring Entry: {0}", f.Filter));
                    continue;
                }

                // Only logged; ApplyTo is still called with the null source.
                if (environment.VisualActivityParameterSource == null) Debug.LogError("VisualActivityParameterSource is null");

                // Union keeps each ID once, so an ID matched by several includes is not
                // duplicated. For example, includes {1,2} and {2,3} give {1,2,3}.
                currentTargetIDs = currentTargetIDs.Union(filterConfiguration.ApplyTo(environment.VisualActivityParameterSource, f.VisualizationHint).ToList(), new AotCompatibleComparer<int>()).ToList();
            }

            // Excludes run after all includes, so an exclude always wins over an include. For
            // example, {1,2,3} minus {2} gives {1,3}.
            foreach (var f in filterGroup.Excludes)
            {
                ITargetFilterConfiguration filterConfiguration = FilterConfigurationLookup.Instance.Get(f.Filter);

                if (filterConfiguration == null)
                {
                    Debug.LogWarning(string.Format("No filter found! Ignoring Entry: {0}", f.Filter));
                    continue;
                }

				if (environment.VisualActivityParameterSource == null) Debug.LogError("VisualActivityParameterSource is null");

                currentTargetIDs = currentTargetIDs.Except(filterConfiguration.ApplyTo(environment.VisualActivityParameterSource, f.VisualizationHint), new AotCompatibleComparer<int>()).ToList();
            }

            // Stored under the group itself, which is the key the early return checks.
            environment.FilteredTargets.Add(filterGroup, currentTargetIDs);
        }

        /// <summary>
        /// Returns all filter names that are currently available.
        /// </summary>
        public static string[] AvailableFilters
        {
            get { return FilterConfigurationLookup.Instance.AvailableFilters.ToArray();}
        }

        /// <summary>
        /// Checks if the given filter works with a VisualizationHint parameter.
        /// </summary>
        /// <param name="filter">A FilterConfiguration object as defined in the FilterGroup class.</param>
        public static bool DoesSupportVisualizationHint(FilterConfiguration filter)
        {
            // Throws if the filter name is unknown, because Get then returns null.
            return FilterConfigurationLookup.Instance.Get(filter.Filter).SupportsVisualizationHint;
        }
    }
}
