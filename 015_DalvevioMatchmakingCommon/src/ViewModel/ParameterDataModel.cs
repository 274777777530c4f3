/*
 * Links a parameter name to the game it belongs to.
 */
using System;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class ParameterDataModel
    {
        public String GameName { get; set; }
        public String ParameterName { get; set; }
    }
}
