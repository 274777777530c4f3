/*
 * Carries a single message string for the ping action.
 */
using System;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class PingDataModel
    {
        public String Message { get; set; }
    }
}
