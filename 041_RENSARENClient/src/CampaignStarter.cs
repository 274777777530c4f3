/*
 * Runs a campaign start action assigned at runtime, from code or the editor context menu.
 */
using UnityEngine;

namespace RENSAREN.Client
{
    public class CampaignStarter : MonoBehaviour
    {
        public System.Action CampaignStarterAction { get; set; }

        [ContextMenu("StartCampaign")]
        public void StartCampaign()
        {
            CampaignStarterAction.Invoke();
        }
    }
}
