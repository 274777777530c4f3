/*
 * Adds an optional request time, parameter groups and player ids to the game and player
 * identification fields.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class RequestModel : IdentificationModel
    {
        public DateTime? RequestTime { get; set; }
        public IEnumerable<ParameterGroupModel> Parameters { get; set; }
        public IEnumerable<String> PlayerIds { get; set; }
    }
}
