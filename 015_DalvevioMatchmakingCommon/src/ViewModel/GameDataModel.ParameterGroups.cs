/*
 * Carries one game's index, id, name and parameter groups as a plain data model whose properties
 * can all be set.
 */
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class GameDataModel
    {
        public GameDataModel()
        {
            // Starts with an empty list so groups can be added at once, though the setter can
            // still replace it with null.
            Parameters = new List<ParameterGroupModel>();
        }

        public int GameIndex { get; set; }
        public long GameId { get; set; }
        public string GameName { get; set; }
        public List<ParameterGroupModel> Parameters { get; set; } 
    }
}
