/*
 * Builds one savegame tree holding each value kind the factory offers and sends it through both
 * serializers, checking that deserializing yields a plain dictionary of boxed values and object
 * arrays. Both references to one shared object must come back equal, and a reference to null must
 * come back null.
 */
using System.Collections.Generic;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Savegames.Saving;
using Xunit;

namespace RENSAREN.Tests
{
    public class SavegameTests
    {
        private static Savegame BuildSavegame()
        {
            var factory = new SavegameValueFactory();
            var shared = new object();
            SavedObject root = factory.CreateObject();
            root.Store("Map", factory.CreateInt(7));
            root.Store("f", factory.CreateFloat(1.5f));
            root.Store("flag", factory.CreateBool(true));
            SavedArray names = factory.CreateArray();
            names.Add(factory.CreateString("a"));
            // The null string stays an element, so the array read back still has two entries.
            names.Add(factory.CreateString(null));
            root.Store("names", names);
            root.Store("r1", factory.CreateReference(shared));
            root.Store("r2", factory.CreateReference(shared));
            root.Store("none", factory.CreateReference<object>(null));
            return new Savegame { Root = root };
        }

        [Theory]
        [InlineData(typeof(SavegameBinarySerializer))]
        [InlineData(typeof(SavegameJsonSerializer))]
        public void SavegameTreeComesBackFromItsSerializer(System.Type serializerType)
        {
            var serializer = (ISavegameSerializer)System.Activator.CreateInstance(serializerType);
            byte[] bytes = serializer.Serialize(BuildSavegame());

            // Deserialize is given the byte count as well as the buffer; here the whole buffer is
            // used.
            var back = Assert.IsType<Dictionary<string, object>>(serializer.Deserialize(bytes, bytes.Length));

            Assert.Equal(7, back["Map"]);
            Assert.Equal(1.5f, back["f"]);
            Assert.Equal(true, back["flag"]);
            Assert.Equal(new object[] { "a", null }, (object[])back["names"]);
            Assert.Equal(back["r1"], back["r2"]);
            Assert.Null(back["none"]);
        }
    }
}
