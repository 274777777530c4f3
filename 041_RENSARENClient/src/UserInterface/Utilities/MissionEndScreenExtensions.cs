using Dalvevio.Unity;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public class MissionEndScreenExtensions
    {
        /// <summary>
        /// A defeat in a Revenge match gets its own title key; a win always uses the victory key,
        /// whatever the outcome type.
        /// </summary>
        public static void SetupVictoryDefeatTitleElement(bool isWon, ILogicSimpleTexture background,
            MatchOutcomeType matchOutcomeType, ILogicLabel title, IUiConfiguration uiConfig)
        {
            Color color = isWon ? uiConfig.FriendColor.ToUnity() : uiConfig.FoeColor.ToUnity();
            Element.Color(background)(color);

            string key = isWon ? "RewardDialog_Victory" : "RewardDialog_Defeat";
            if (!isWon && matchOutcomeType == MatchOutcomeType.Revenge)
                key = "RewardDialog_Shamefull";
            Element.Text(title)(LocalizationManager.Instance.TranslateText(key));
        }
    }
}
