/*
 * Extends the base presentation data with two level fields, the next upcoming icon and text, and
 * reports both by name to the base serialization hook through GetSubclassMembers.
 */
#region Using

using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

#endregion

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
  public class LevelPresentationData : APresentationData, ILevelPresentationData
  {
    #region Members

    private string mNextUpcomingIcon;
    private string mNextUpcomingText;

    #endregion

    #region Properties

    public string NextUpcomingIcon
    {
      get
      {
        return mNextUpcomingIcon;
      }

      set
      {
        mNextUpcomingIcon = value;
      }
    }

    public string NextUpcomingText
    {
      get
      {
        return mNextUpcomingText;
      }

      set
      {
        mNextUpcomingText = value;
      }
    }

    #endregion

    #region Protected Implementation

     /// <summary>
     /// Builds a new dictionary on each call, pairing each key with a SerializableMember bound to
     /// this instance; the strings repeat the property names and the compiler does not check them,
     /// so renaming a property means updating both key and argument here.
     /// </summary>
     protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
     {
       return new Dictionary<string, SerializableMember>()
       {
         { "NextUpcomingIcon", new SerializableMember(this, "NextUpcomingIcon") },
         { "NextUpcomingText", new SerializableMember(this, "NextUpcomingText") },
       };
     }

    #endregion
  }
}
