/*
 * Checks URL joining and a binary round trip of a service response through ClientSerializer.
 */
using Dalvevio.Core.Compatibility.Networking;
using TeltaTro.ChatAndFriends.Client.DTOs;
using TeltaTro.Common;
using TeltaTro.Common.ServiceCommunication;
using Xunit;

namespace RENSAREN.Tests
{
    public class NetworkingTests
    {
        [Fact]
        public void UrlFormatterJoinsPartsWithExactlyOneSlashAtEachSeam()
        {
            // Each seam ends up with a single slash whether the parts bring two (host/ and /api),
            // none (api and v1) or one (v1/ and users).
            Assert.Equal("http://host/api/v1/users", UrlFormatter.Combine("http://host/", "/api", "v1/", "users"));
        }

        [Fact]
        public void ChatMessageGoesThroughTheClientSerializerAndBack()
        {
            var group = new Group { Id = 3, GroupName = "Raiders", ChannelName = "c3", Capacity = 4 };
            var id = System.Guid.NewGuid();
            group.Members.Add(new User { AccountId = id, IsOnline = true });
            var response = new ServiceResponse { OperationId = 17, Payload = new CreateGroupResponse { GroupData = group } };

            // Separate serializer instances write and read, so the bytes alone carry the data.
            byte[] bytes = new ClientSerializer().Serialize(response);
            var back = new ClientSerializer().Deserialize<ServiceResponse>(bytes);

            Assert.Equal(17, back.OperationId);
            // The payload's concrete type survives the round trip, together with its nested group
            // and member.
            var backGroup = Assert.IsType<CreateGroupResponse>(back.Payload).GroupData;
            Assert.Equal("Raiders", backGroup.GroupName);
            Assert.Equal(4, backGroup.Capacity);
            Assert.Equal(id, Assert.Single(backGroup.Members).AccountId);
        }
    }
}
