using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.Metagameplay.MasterImage
{
    /// <summary>
    /// * Provides all functionalty for fetching Master images: lookup & caching
    /// handling Server communication about retrieving feedback
    /// * Caches playerdata(playername ELO etc.) and Masterimage for puppet ClientMasterImages in combat.
    /// </summary>
    public interface IMasterImageLookupFacade
    {
        /// <summary>
        /// This function returns the filename in local storage for a given Master image
        /// if they are not yet available, they will be requested from the server.
        /// Due to caching and server communication it could take some time before
        /// the Masterimage is handed OVER to requesting class, so be sure to provide
        /// a resolved callback function to stay sync with application.
        /// PreLoading in Hanger and Menu scene should be good to catch most delays.
        /// </summary>
        /// <param name="utility">Object that hosts all requirement for producing a MasterImage</param>
        IPromise<string> GetMasterImage(IMasterImageRemoteLookupUtility utility);
    }
}
