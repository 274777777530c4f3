/*
 * Bundles what one loadout screen state shows: the header and button texts, the state type, and a
 * delegate that supplies the content offered in that state; the delegate is only stored, so the
 * content is produced whenever a caller invokes it.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout
{
    public class LoadoutScreenStateInfo
    {
        public readonly string NextButtonText;
        public readonly string BackButtonText;

        public LoadoutScreenStateInfo(string headerText, string backButtonText, string nextButtonText,
            Func<IEnumerable<IContentViewModel>> getAvailableContent, LoadoutState stateType)
        {
            StateType = stateType;
            NextButtonText = nextButtonText;
            GetAvailableContent = getAvailableContent;
            HeaderText = headerText;
            BackButtonText = backButtonText;
        }

        public LoadoutState StateType { get; private set; }

        /// <summary>
        /// Unlike the text fields, this delegate field is not readonly and can be replaced after
        /// construction.
        /// </summary>
        public Func<IEnumerable<IContentViewModel>> GetAvailableContent;

        public readonly String HeaderText;
    }
}
