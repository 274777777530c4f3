/*
 * One game, identified by name and an optional numeric id, with its parameter entries.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class GameDataModel
    {
        public String GameName { get; set; }
        public Int32? GameId { get; set; }
        public List<ParameterDataModel> ParameterData { get; set; }
    }
}
