using Dalvevio.Core.Compatibility.Networking;
using Xunit;

namespace RENSAREN.Tests
{
    public class NetworkingTests
    {
        [Fact]
        public void UrlFormatterJoinsPartsWithExactlyOneSlashAtEachSeam()
        {
            Assert.Equal("http://host/api/v1/users", UrlFormatter.Combine("http://host/", "/api", "v1/", "users"));
        }
    }
}
