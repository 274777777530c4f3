using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components
{
    /// <summary>
    /// The items (template id and amount) and the loot tables a world object starts with, set in
    /// the inspector and read by the level export.
    /// </summary>
    [AddComponentMenu("JAN/World Objects/Start Items")]
    public class StartItemsBehaviour : MonoBehaviour
    {
        public List<StartItem> StartItemsWithAmount = new List<StartItem>();
        public List<int> StartLootTables = new List<int>();
    }
}
