/*
 * Loads the base configuration and passes a LoadResult wrapping it to a callback.
 */
using RENSAREN.UnityCommons.Utilities;
using System;

namespace RENSAREN.Client.ResourceLoading
{
    public interface IConfigurationLoader
    {
        void Load( Action<LoadResult<Configuration.BaseConfiguration>> callback );
    }
}
