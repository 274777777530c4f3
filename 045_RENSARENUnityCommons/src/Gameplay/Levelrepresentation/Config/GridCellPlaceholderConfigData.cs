/*
 * Config data for the placeholder cell geometry, read by PlaceholderCellRepresentation. TileSize
 * scales a cell's width and depth, and the three cover sizes set its height per cover type. The
 * constructor's values serve as defaults, and ConfigPath gives the relative file location.
 */
using RENSAREN.UnityCommons.Interfaces.Utilities;


namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Config
{
    public class GridCellPlaceholderConfigData : IObserveableConfigData
    {

        #region Xml File Locations

            private const string EDITOR_GRIDCONFIG_XML = "Editor\\gridconfig.xml";

        #endregion


        #region Var

            public float TileSize { get; set; }
            public float NoCoverSize { get; set; }
            public float HalfCoverSize { get; set; }
            public float FullCoverSize { get; set; }

        #endregion


        #region CTorDtor

            public GridCellPlaceholderConfigData()
            {
                TileSize = .85f;
                NoCoverSize = .5f;
                HalfCoverSize = 1f;
                FullCoverSize = 2f;
            }

        #endregion


        #region Getter/Setter

            public string ConfigPath
            {
                get { return EDITOR_GRIDCONFIG_XML; }
            }

        #endregion
    }
}
