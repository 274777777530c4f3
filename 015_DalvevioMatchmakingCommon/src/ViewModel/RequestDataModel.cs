/*
 * A record id with its timestamp.
 */
using System;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class RequestDataModel
    {



        public Int64 DataId { get; set; }
        public DateTime DataTime { get; set; }
    }
}
