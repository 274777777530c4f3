/*
 * An asset holding timed color snapshots; a DayNightMaterialController that references it uses
 * these instead of its own list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Content.DayNightCycle {
    [CreateAssetMenu(menuName = "JAN/DayNightMaterials")]
    public class DayNightMaterialSnapshotSetupScriptableObject : ScriptableObject {
        [SerializeField]
        public List<MaterialSnapshot> DaytimeSnapshots = new List<MaterialSnapshot>();
    }
}
