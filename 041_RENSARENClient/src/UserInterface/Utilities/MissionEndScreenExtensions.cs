/*
 * Sets up a mission-end title: the background takes the friend color on a win and the foe color on
 * a loss, both from the UI configuration. The title label gets the translated victory or defeat
 * text.
 */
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
        /// A win uses the victory key and a defeat the defeat key, whatever the outcome type.
        /// </summary>
        public static void SetupVictoryDefeatTitleElement(bool isWon, ILogicSimpleTexture background,
            MatchOutcomeType matchOutcomeType, ILogicLabel title, IUiConfiguration uiConfig)
        {
            // isWon true selects FriendColor and false selects FoeColor; the configured color is
            // converted with ToUnity before use.
            Color color = isWon ? uiConfig.FriendColor.ToUnity() : uiConfig.FoeColor.ToUnity();
            // Element.Color returns a setter for the background, which is called with the chosen
            // color.
            Element.Color(background)(color);

            string key = isWon ? "RewardDialog_Victory" : "RewardDialog_Defeat";
            // The key is translated through LocalizationManager and the result written to the
            // title label.
            Element.Text(title)(LocalizationManager.Instance.TranslateText(key));
        }
    }
}
