/*
 * Pairs a display name with a relative API route, as built by ActionNames.
 */
using System;

namespace Dalvevio.Matchmaking.Common.Model
{
    public class ActionName
    {
        public String ActionUrl { get; set; }

        public String Name { get; set; }
    }
}
