/*
 * Holds a fixed, indexed list of runtime skill data, copied once at construction. The indexer
 * throws for slots outside the list, and IsEmpty reports those same slots, so callers can check
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Mission
{
    public class SkillLoadout : Interfaces.Mission.ISkillLoadout
    {
        private readonly IList<RuntimeSkillData> mSkills;

        public SkillLoadout(IEnumerable<RuntimeSkillData> activityPresentationData)
        {
            mSkills = activityPresentationData.ToList();
        }

        public RuntimeSkillData this[int index]
        {
            get
            {
                if (index >= mSkills.Count || index < 0)
                    throw new System.IndexOutOfRangeException(string.Format("No skill at index {0}", index));
                return mSkills[index];
            }
        }

        public bool IsEmpty(int index)
        {
            // Any index outside 0..Count-1 counts as empty; with three skills, both 3 and -1
            // return true.
            return mSkills.Count <= index || index < 0;
        }

        [IgnoreForCoverage]
        public IEnumerator<RuntimeSkillData> GetEnumerator()
        {
            // Enumerates a fresh copy of the stored list.
            return mSkills.ToList().GetEnumerator();
        }

        [IgnoreForCoverage]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
