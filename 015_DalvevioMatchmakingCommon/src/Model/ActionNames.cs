/*
 * Named API actions, each pairing a short name with its route under "MatchMackingAPI/Search/".
 * Each getter builds a new ActionName on every call, so a caller that changes the returned object
 * does not affect any other caller.
 */
using Dalvevio.Matchmaking.Common.Model;

namespace Dalvevio.Matchmaking.Common.Model
{
    public static class ActionNames
    {
        public static ActionName Cancel
        {
            get { var actionName = new ActionName(); actionName.Name = "Cancel"; actionName.ActionUrl = "MatchMackingAPI/Search/Cancel"; return actionName; }
        }
        public static ActionName GetResult
        {
            get { var actionName = new ActionName(); actionName.Name = "GetResult"; actionName.ActionUrl = "MatchMackingAPI/Search/GetResult"; return actionName; }
        }
        /// <summary>
        /// The Name here is "Ping", not the property name PingServer.
        /// </summary>
        public static ActionName PingServer
        {
            get { var actionName = new ActionName(); actionName.Name = "Ping"; actionName.ActionUrl = "MatchMackingAPI/Search/Ping"; return actionName; }
        }
        public static ActionName SendApprove
        {
            get { var actionName = new ActionName(); actionName.Name = "SendApprove"; actionName.ActionUrl = "MatchMackingAPI/Search/SendApprove"; return actionName; }
        }
        /// <summary>
        /// The Name here is "Start", not the property name StartSearching; the route also ends in
        /// "Start".
        /// </summary>
        public static ActionName StartSearching
        {
            get { var actionName = new ActionName(); actionName.Name = "Start"; actionName.ActionUrl = "MatchMackingAPI/Search/Start"; return actionName; }
        }
        public static ActionName Stop
        {
            get { var actionName = new ActionName(); actionName.Name = "Stop"; actionName.ActionUrl = "MatchMackingAPI/Search/Stop"; return actionName; }
        }
    }
}
