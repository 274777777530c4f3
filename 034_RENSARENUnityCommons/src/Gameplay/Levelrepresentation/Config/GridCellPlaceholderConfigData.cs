/*
 * Holds four grid cell placeholder sizes with their defaults, and always reports the same relative
 * path under Editor as its config location.
 */
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Config
{
    public class GridCellPlaceholderConfigData : IObserveableConfigData
    {
        const string EDITOR_GRIDCONFIG_XML = @"Editor\gridconfig.xml";

        public float TileSize { get; set; }
        public float NoCoverSize { get; set; }
        public float HalfCoverSize { get; set; }
        public float FullCoverSize { get; set; }

        /// <summary>
        /// These defaults stay in effect until other code assigns the properties.
        /// </summary>
        public GridCellPlaceholderConfigData()
        {
            TileSize = 0.85f;
            NoCoverSize = 0.50f;
            HalfCoverSize = 1.00f;
            FullCoverSize = 2.00f;
        }

        public string ConfigPath
        {
            get { return EDITOR_GRIDCONFIG_XML; }
        }
    }
}
