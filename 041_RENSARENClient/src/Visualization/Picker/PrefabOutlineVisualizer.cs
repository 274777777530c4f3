/*
 * Marks every cell of a cell set with one pooled prefab instance at the cell's world position and
 * height. Visualize hides all instances from the previous call and reuses them in order. It
 * instantiates new ones only when the set is larger than any set shown before. Clear deactivates
 * instances without destroying them, so the pool keeps its largest size.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using Color = RENSAREN.Core.Compatibility.Color;

namespace RENSAREN.Client.Visualization.Picker
{
    public class PrefabOutlineVisualizer : IOutlineVisualizer
    {
        private readonly GameObject mPrefab;
        private readonly IRuntimeGrid mRuntimeGrid;

        /// <summary>
        /// Entries below mInstancesUsed are active. The capacity of 100 only presizes the list.
        /// </summary>
        private readonly List<GameObject> mInstances = new List<GameObject>(100);
        private int mInstancesUsed;

        public PrefabOutlineVisualizer(IRuntimeGrid runtimeGrid, string prefab)
        {
            mRuntimeGrid = runtimeGrid;
            mPrefab = Resources.Load<GameObject>(prefab);
        }

        public void Dispose()
        {
            Clear();
        }

        public void Visualize(ICellPositionSet outlinedArea, Color color = null)
        {
            Clear();

            foreach (var cell in outlinedArea.ReachableCells)
            {
                GameObject instance;
                if (mInstancesUsed < mInstances.Count)
                {
                    instance = mInstances[mInstancesUsed];
                    instance.SetActive(true);
                }
                else
                {
                    instance = UnityEngine.Object.Instantiate(mPrefab);
                    mInstances.Add(instance);
                }
                mInstancesUsed++;

                var position = mRuntimeGrid.MapToWorldCoordinates(cell);
                // Grid coordinates become world X and Z, and the cell's height becomes world Y.
                instance.transform.position = new Vector3(position.X, mRuntimeGrid[cell].Height, position.Y);
            }
        }

        public void Clear()
        {
            for (int i = 0; i < mInstancesUsed; i++)
            {
                mInstances[i].SetActive(false);
            }
            mInstancesUsed = 0;
        }
    }
}
