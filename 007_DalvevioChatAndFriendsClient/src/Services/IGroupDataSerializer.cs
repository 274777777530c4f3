/*
 * Declares conversion between group data values and strings, for a single value or a whole
 * dictionary.
 */
using System.Collections.Generic;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    internal interface IGroupDataSerializer
    {
        Dictionary<string, object> Deserialize(Dictionary<string, string> dictionary);

        string Serialize(object value);

        object DeserializeData(string data);
    }
}
