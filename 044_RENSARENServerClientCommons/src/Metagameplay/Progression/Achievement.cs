/*
 * Mutable record of one achievement's progress, where claimed and seen are not stored but derived
 * from whether Flags contains the exact strings "Claimed" or "Seen".
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using System;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
	public class Achievement : IAchievement
	{
        public long ServiceId { get; set; }
		public long CurrentValue { get; set; }
		public long MaxValue { get; set; }
        public bool IsComplete { get; set; }
		public List<long> ReferencedAchievements { get; set; }
        public DateTime ModificationTime { get; set; }
        public List<string> Flags { get; set; }

        /// <summary>
        /// Flags must be assigned before this is read, because a null list makes Contains throw.
        /// </summary>
        public bool IsClaimed 
        { 
            get 
            { 
                return Flags.Contains("Claimed"); 
            } 
        }

        public bool IsSeen 
        { 
            get 
            { 
                return Flags.Contains("Seen"); 
            } 
        }
	}
}
