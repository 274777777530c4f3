/*
 * Builds a meta-gameplay instance from meta-gameplay data plus collaborators owned elsewhere: an
 * achievement adapter, the buy flow, a master image view model, a catalogue game name and a coupon
 * service app key.
 */
using RENSAREN.Client.Interfaces.Metagameplay.Shop;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using System;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IMetaGameplayInstanceFactory
    {
        IMetaGameplayInstance InstantiateMetaGameplay( MetaGameplayData metaGameplayData, IAchievementServiceAdapter achievementServiceAdapter, IBuyFlowController buyFlowController, string catalogueGameName, Guid couponServiceAppKey, IClientMasterImageViewModel clientMasterImageViewModel);
    }
}
