/*
 * Holds the catalogue entries shown on a rotation join screen, together with a season score
 * service passed in at construction.
 */
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Shop.Shared.DataTransferObjects;
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class RotationJoinViewModel: IRotationJoinViewModel
    {
        private ISeasonScoreService mScoreService;
        private List<CatalogueEntryDto> mItems;
        
        public RotationJoinViewModel(List<CatalogueEntryDto> items, ISeasonScoreService scoreService)
        {
            mScoreService = scoreService;
            // The list is stored by reference, not copied, so changes the caller makes to it show
            // through Items.
            Items = items;
        }
        
        public List<CatalogueEntryDto> Items {
            get { return mItems; }
            set { mItems = value; }
        }
    }
}
