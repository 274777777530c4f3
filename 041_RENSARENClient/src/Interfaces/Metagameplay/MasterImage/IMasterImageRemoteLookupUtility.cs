using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.Metagameplay.MasterImage
{
    /// <summary>
    /// Utility class for fetching remote MasterImages and PlayerData
    /// </summary>
    public interface IMasterImageRemoteLookupUtility
    {
        /// <summary>
        /// Returns a promise of a dictionary which holds all requested Information about the players for whom Guids are given
        /// </summary>
        /// <param name="guids"> a pool of guids, which shall be resolved</param>
        IPromise<Dictionary<Guid, IPlayerData>> GetDataFor(IEnumerable<Guid> guids);

        /// <summary>
        /// Returns a promise of the player data which holds all requested Information about the player for whom the Guid is given
        /// </summary>
        /// <param name="guid"> the guid, which shall be resolved</param>
        IPromise<IPlayerData> GetDataFor(Guid guid);

        /// <summary>
        /// Applies the MasterImage given by MasterImageID to the current accounts userprofile
        /// </summary>
        /// <param name="id">masterimage id</param>
        /// <returns>path to applied masterimage</returns>
        IPromise<string> SetMasterImage(long id);
    }
}
