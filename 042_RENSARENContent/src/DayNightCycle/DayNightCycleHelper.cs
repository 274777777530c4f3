using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Content.DayNightCycle {
    public static class DayNightCycleHelper {

        /// <summary>
        /// Sorts the list in place by Daytime, returns the blend progress from before to after, and
        /// wraps across 24 back to 0; the list must not be empty.
        /// </summary>
        public static float Lookup<T>(List<T> snapshots, float currentDaytime,out T before, out T after)
            where T : class, IDayNightCycleSnapshot {

            snapshots.Sort((a, b) => a.Daytime.CompareTo(b.Daytime));
            
            after = null;
            before = null;
            foreach (var snapshot in snapshots) {
                if (snapshot.Daytime > currentDaytime) {
                    after = snapshot;
                    break;
                }
                // Ends as the last snapshot at or before the current time, so an exact match
                // counts as before.
                before = snapshot;
            }

            // No snapshot lies after the current daytime.
            if (after == null) {
                // Past the last snapshot, so blending runs toward the earliest one of the next
                // day.
                after = snapshots[0]; // If so then we wrap around to the first index
            }

            float progress;

            if (before != null) {
                // easy lookup - there is a previous snapshot
                var diffInDaytime = after.Daytime - before.Daytime;
                if (diffInDaytime > 0) {
                    // Example: before 6, after 12, current 9 gives 3/6 = 0.5.
                    progress = (currentDaytime - before.Daytime)/diffInDaytime;
                } else {
                    // Past the last snapshot: the span runs over midnight to the first snapshot of
                    // the next day. Example: before 22, after 4 gives 24 - 18 = 6.
                    diffInDaytime = 24 - Mathf.Abs(diffInDaytime);
                    if (currentDaytime > before.Daytime) {
                        
                        progress = (currentDaytime - before.Daytime) / diffInDaytime;
                    }
                    else if(currentDaytime < before.Daytime) {
                        progress = (24 - before.Daytime + (currentDaytime - after.Daytime)) / diffInDaytime;
                    }
                    else {
                        progress = 0;
                    }
                }
            }
            else {
                // Earlier than every snapshot, so the latest one from the previous day is used as
                // before.
                before = snapshots[snapshots.Count - 1];
                if (before != after) {

                    // Example: before 22, after 4 gives a span of 2 + 4 = 6; current 1 gives 1 -
                    // 3/6 = 0.5.
                    var diffInDaytime = (24 - before.Daytime) + after.Daytime;
                    if (diffInDaytime > 0) {
                        if (currentDaytime > before.Daytime) {
                            progress = (currentDaytime - before.Daytime) / diffInDaytime;
                        }
                        else {
                            progress = 1f - (after.Daytime - currentDaytime) / diffInDaytime;
                        }
                    }
                    else {
                        progress = 0;
                    }

                }
                else {
                    // if we have only a single snapshot and the current time doesn't match it then we'll just 
                    // apply the material directly.
                    progress = 0;
                }
            }

            return progress;
        }

  
    }
}
