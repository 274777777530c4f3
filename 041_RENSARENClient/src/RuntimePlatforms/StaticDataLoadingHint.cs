/*
 * Holds the folder name read from the static data hint XML file.
 */
using System;

namespace RENSAREN.Client.RuntimePlatforms
{
    [Serializable]
    public class StaticDataLoadingHint
    {
        public string RelativeTargetFolder { get; set; }
    }
}
