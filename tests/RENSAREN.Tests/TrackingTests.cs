using System.Collections.Generic;
using System.Text;
using FENREREN.Lib.CLZF2;
using FENREREN.Lib.MiniJSON;
using Xunit;

namespace RENSAREN.Tests
{
    public class TrackingTests
    {
        /// <summary>
        /// The tracking SDK's file cache stores its values as JSON compressed with LZF; both must
        /// give back what went in, repeats included.
        /// </summary>
        [Fact]
        public void FileCacheJsonSurvivesCompressionRoundTrip()
        {
            var values = new Dictionary<string, object> { { "anonymous_id", "a1b2" }, { "fenreren_id", "f9" }, { "count", 3L } };
            string json = Json.Serialize(values);
            byte[] plain = Encoding.ASCII.GetBytes(json + json + json);

            byte[] packed = CLZF2.Compress(plain);
            Assert.True(packed.Length < plain.Length);
            byte[] unpacked = CLZF2.Decompress(packed);

            Assert.Equal(plain, unpacked);
            var back = (Dictionary<string, object>)Json.Deserialize(json);
            Assert.Equal("a1b2", back["anonymous_id"]);
            Assert.Equal(3L, back["count"]);
        }
    }
}
