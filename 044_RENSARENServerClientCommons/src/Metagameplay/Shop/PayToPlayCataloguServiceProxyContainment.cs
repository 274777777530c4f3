using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Clients.Game;
using Dalvevio.Shop.Shared.DataTransferObjects;

using RENSAREN.Core.Compability.Logging;


namespace RENSAREN.ServerClientCommons.Metagameplay.Shop
{
    /// <summary>
    /// This is a specialised version of the CatalogueServiceProxyContainment that is used in the retail version of the game.
    /// It overrides certain functionallity that would not be used or was deactivated.
    /// </summary>
    public class PayToPlayCataloguServiceProxyContainment : CatalogueServiceProxyContainment
    {
        public PayToPlayCataloguServiceProxyContainment(ICatalogueService proxy) : base(proxy)
        {
        }

        /// <summary>
        /// Return empty list without calling any webservice or proxy. This method does not work in the retail version.
        /// </summary>
        public override IPromise<RotationInformationDto> GetRotationFor(string gameIdentifier, string rotationIdentifier, string playerIdentifier, IEnumerable<string> excludedItems)
        {
            // The base proxy is never contacted here, and the exclusion list is ignored.
            Logger.Info("Get rotation deactivated for retail version, returning empty list.");
            var promise = new Promise<RotationInformationDto>();
            // Both timestamps are set to DateTime.MaxValue, so the rotation never appears due to
            // switch and callers see an empty offer indefinitely.
            return promise.Set(new RotationInformationDto()
            {
                CurrentItems = new List<CatalogueEntryDto>(),
                LastItems = new List<CatalogueEntryDto>(),
                TimeStampOfLastSwitch = DateTime.MaxValue,
                TimeStampOfNextSwitch = DateTime.MaxValue
            });
        }
    }
}
