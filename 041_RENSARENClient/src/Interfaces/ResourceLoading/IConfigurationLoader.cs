/*
 * Loads the base configuration and reports the outcome to a callback as a LoadResult.
 */
using System;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.UnityCommons.Interfaces.Utilities;

namespace RENSAREN.Client.Interfaces.ResourceLoading
{
    public interface IConfigurationLoader
    {
        void Load(Action<LoadResult<BaseConfiguration>> callback);
    }
}
