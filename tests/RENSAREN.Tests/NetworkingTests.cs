/*
 * Tests for the chat and friends client's networking. They cover joining URL parts, a serializer
 * round trip, replaying a request that failed on a dropped connection, and releasing several
 * threads waiting on one promise. ChatServer stands in for the web client: it records each
 * requested URL and queues the request's completion. The test then answers or fails requests
 * oldest first, which fixes the order in which the client sees responses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Dalvevio.ChatAndFriends.Client;
using Dalvevio.ChatAndFriends.Client.Api;
using ConnectResponse = Dalvevio.ChatAndFriends.Interfaces.DTOs.ConnectResponse;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Threading;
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
            Assert.Equal("http://host/api/v1/users", UrlFormatter.Combine("http://host/", "/api", "v1/", "users"));
        }

        [Fact]
        public void ChatMessageGoesThroughTheClientSerializerAndBack()
        {
            var group = new Group { Id = 3, GroupName = "Raiders", ChannelName = "c3", Capacity = 4 };
            // A fresh Guid proves the member's account id survives the trip, rather than matching
            // a default value.
            var id = System.Guid.NewGuid();
            group.Members.Add(new User { AccountId = id, IsOnline = true });
            var response = new ServiceResponse { OperationId = 17, Payload = new CreateGroupResponse { GroupData = group } };

            // Separate serializer instances handle each direction, so the data must travel in the
            // bytes alone.
            byte[] bytes = new ClientSerializer().Serialize(response);
            var back = new ClientSerializer().Deserialize<ServiceResponse>(bytes);

            Assert.Equal(17, back.OperationId);
            var backGroup = Assert.IsType<CreateGroupResponse>(back.Payload).GroupData;
            Assert.Equal("Raiders", backGroup.GroupName);
            Assert.Equal(4, backGroup.Capacity);
            Assert.Equal(id, Assert.Single(backGroup.Members).AccountId);
        }

        [Fact]
        public void RequestFailedOnADroppedConnectionIsRepeatedOnlyAfterTheChannelsAreRejoined()
        {
            var server = new ChatServer();
            var service = new ChatAndFriendsService(new ChatAndFriendsArgs { WebClient = server,
                Configuration = new ChatAndFriendsConfiguration { Url = new Uri("http://chat.test/"), PollingInterval = TimeSpan.FromHours(1) } });
            // Connect queues a request, and the following Reply answers it with a ConnectResponse.
            var session = service.Connect(Guid.NewGuid());
            server.Reply();
            session.Value.JoinChannel("c1");
            server.Reply();

            // The join of c2 stays pending until the queued request is answered or failed.
            var joined = session.Value.JoinChannel("c2");
            // A ConnectFailure drops the connection while the c2 join is in flight.
            server.Fail(new WebException("down", WebExceptionStatus.ConnectFailure));
            server.Reply(); // the reconnect gets a new server session

            // After reconnecting, the client first rejoins the channel it already held.
            Assert.EndsWith("channels/c1/join", server.Requests.Last());
            server.Reply();
            // Only then is the failed c2 join sent again.
            Assert.EndsWith("channels/c2/join", server.Requests.Last());
            server.Reply();
            // The promise from the original call resolves despite the failure, with the repeated
            // join's result.
            Assert.Equal("c2", joined.Value.Description.Name);
        }

        [Fact]
        public void TwoThreadsWaitingOnOnePromiseAreBothReleasedWhenItIsSet()
        {
            var promise = new Promise<int>();
            var context = new ThreadSafeSynchronizationContext();
            bool first = false, second = false;
            var a = new System.Threading.Thread(() => first = promise.Wait(TimeSpan.FromSeconds(3), context));
            var b = new System.Threading.Thread(() => second = promise.Wait(TimeSpan.FromSeconds(3), context));
            a.Start();
            b.Start();
            // The AND of both thread states with WaitSleepJoin is nonzero only when both threads
            // are waiting. The promise is therefore set only after both have blocked on it.
            while ((a.ThreadState & b.ThreadState & System.Threading.ThreadState.WaitSleepJoin) == 0) { System.Threading.Thread.Sleep(10); }

            promise.Set(5);
            a.Join();
            b.Join();

            // Wait returns true for each thread because the value arrived within the three-second
            // timeout.
            Assert.True(first);
            Assert.True(second);
        }

        /// <summary>Answers each request only when the test says so, oldest first.</summary>
        private sealed class ChatServer : IWebClient
        {
            public readonly List<string> Requests = new List<string>();
            /// <summary>
            /// Completions wait here in request order. Reply and Fail take the oldest, so calling
            /// either with nothing pending throws from Dequeue.
            /// </summary>
            private readonly Queue<Action<Exception>> mPending = new Queue<Action<Exception>>();
            /// <summary>
            /// Counts the connect replies given, so each session gets a different creation time.
            /// </summary>
            private int mSessions;

            public void Reply() { mPending.Dequeue()(null); }
            public void Fail(Exception error) { mPending.Dequeue()(error); }

            public IPromise<WebResponse<TResponse>> Post<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class
            {
                Requests.Add(url);
                var promise = new Promise<WebResponse<TResponse>>(false);
                mPending.Enqueue(error =>
                {
                    // A failed request sets the error on the promise instead of a response.
                    if (error != null) { promise.Set(error); return; }
                    // Each ConnectResponse has a CreatedAt one day later than the last, so a
                    // reconnect reads as a new server session. Other response types are
                    // default-constructed.
                    object body = typeof(TResponse) == typeof(ConnectResponse)
                        ? new ConnectResponse { CreatedAt = new DateTime(2020, 1, 1).AddDays(++mSessions) }
                        : Activator.CreateInstance(typeof(TResponse));
                    promise.Set(new WebResponse<TResponse>((TResponse)body, HttpStatusCode.OK, new Uri(url)));
                });
                return promise;
            }

            public void SetDefaultContext(Action<IWebRequestContextBuilder> with) { }
            /// <summary>
            /// The Get and Patch overloads route through Post, so they are recorded and queued the
            /// same way.
            /// </summary>
            public IPromise<WebResponse<TResponse>> Get<TResponse>(string url) where TResponse : class { return Post<TResponse>(url, null); }
            public IPromise<WebResponse<TResponse>> Get<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class { return Post<TResponse>(url, with); }
            public IPromise<WebResponse<TResponse>> Patch<TResponse>(string url, Action<IWebRequestContextBuilder> with) where TResponse : class { return Post<TResponse>(url, with); }
            public ISynchronizationContext SynchronizationContext { get { return null; } }
            /// <summary>
            /// The synchronous overloads are outside what these tests use and throw if called.
            /// </summary>
            public TResponse Get<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder) where TRequest : class where TResponse : class { throw new NotSupportedException(); }
            public TResponse Post<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder) where TRequest : class where TResponse : class { throw new NotSupportedException(); }
            public TResponse Patch<TRequest, TResponse>(string url, TRequest request, IWebSerializer encoder, IWebSerializer decoder) where TRequest : class where TResponse : class { throw new NotSupportedException(); }
        }
    }
}
