/*
 * List of MatchmakingExceptionData entries plus the container's own type name, built from nothing,
 * from a sequence or from a single entry.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.Model
{
    public class MatchmakingExceptionDataContainer
    {
        public String TypeName { get; set; }
        public List<MatchmakingExceptionData> Errors { get; set; }
        /// <summary>
        /// Errors stays null here, which is why MatchmakingException.ToString checks it before
        /// looping.
        /// </summary>
        public MatchmakingExceptionDataContainer()
        {
            this.TypeName = typeof(MatchmakingExceptionDataContainer).Name;
        }
        /// <summary>
        /// Copies the sequence into a new list, so later changes to the source do not reach Errors.
        /// </summary>
        public MatchmakingExceptionDataContainer(IEnumerable<MatchmakingExceptionData> errors)
            : this()
        {
            this.Errors = new List<MatchmakingExceptionData>(errors);
        }
        /// <summary>
        /// Wraps one entry in a new one-item list.
        /// </summary>
        public MatchmakingExceptionDataContainer(MatchmakingExceptionData data)
            : this()
        {
            List<MatchmakingExceptionData> _lstData = new List<MatchmakingExceptionData>();
            _lstData.Add(data);
            this.Errors = _lstData;
        }
    }
}
