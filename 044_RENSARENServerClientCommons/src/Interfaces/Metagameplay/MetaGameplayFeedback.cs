using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// This class is response for triggering metagameplay events in the client
    /// </summary>
    public class MetaGameplayFeedback : IJsonSerializableObject
    {
        /// <summary>
        /// Only field sent to the client; a new field needs an entry in GetMemberMap too.
        /// </summary>
        private int mExperienceGain;

        public int ExperienceGain
        {
            get
            {
                return mExperienceGain;
            }
            set
            {
                mExperienceGain = value;
            }
        }

        /// <summary>
        /// This method returns a dictionary that maps the properties of this class
        /// to strings. Thereby ehe fields can be serialized differently then their 
        /// name in the class appears.
        /// </summary>
        /// <returns>A dictionary that maps the properties of this class to strings</returns>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The key is the JSON name and the second argument is the property name, so renaming
            // the property breaks serialization unless both are changed.
            return new Dictionary<string, SerializableMember>()
            {
                {"ExperienceGain",new SerializableMember(this,"ExperienceGain")},
                
            };
        }
    }
}
