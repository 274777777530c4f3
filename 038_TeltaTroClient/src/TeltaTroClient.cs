/*
 * Sends serialized request messages over a Photon peer and routes each reply to the callbacks
 * stored under its operation id in mPendingResponses. Server-pushed events are dispatched by
 * payload type to handlers added with RegisterEvent. Replies, events and the status changes that
 * set Connected and ConnectFailed arrive only while ProcessEvents pumps the peer, on the thread
 * calling it.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using ExitGames.Client.Photon;
using TeltaTro.Common;
using TeltaTro.Common.ServiceCommunication;
using ProtoBuf.Meta;

namespace TeltaTro.Client
{
    internal class TeltaTroClient : ITeltaTroClient, IPhotonEventHandler
    {
        /// <summary>
        /// Parameter keys and operation code shared by requests, replies and events.
        /// </summary>
        private const byte PayloadKey = 15;
        private const byte OperationIdKey = 12;
        private const byte OperationNameKey = 19;
        private const byte ServiceOperationCode = 100;
        private const byte ServiceDataKey = 100;

        private readonly IIdProvider mIdProvider;
        private readonly PhotonPeer mPeer;
        private readonly TypeModel mSerializer;
        private readonly Dictionary<int, ResponseHandlers> mPendingResponses = new Dictionary<int, ResponseHandlers>();
        private readonly Dictionary<Type, Delegate> mRegisteredEventHandlers = new Dictionary<Type, Delegate>();

        public bool Connected { get; private set; }
        public bool ConnectFailed { get; private set; }

        public TeltaTroClient(IIdProvider idProvider, PhotonPeer peer, TypeModel serializer)
        {
            mSerializer = serializer;
            // RegisterType is static, so Guid serialization applies process-wide, not just to this
            // peer.
            PhotonPeer.RegisterType(typeof(Guid), GuidSerializer.TypeCode, GuidSerializer.SerializeGuid, GuidSerializer.DeserializeGuid);

            mIdProvider = idProvider;
            mPeer = peer;
        }

        public void ProcessEvents()
        {
            // Incoming replies, events and status changes are dispatched from inside this call.
            mPeer.Service();
        }

        public IDisposable SendEnvelope<TResult>(ISerializableMessage message, Action<TResult> onResult, Action<Exception> onException)
            where TResult : ISerializableMessage
        {
            var operationId = mIdProvider.GetId();
            var operationParams = new Dictionary<byte, object>
            {
                {PayloadKey, ProtobufHelpers.Serialize(mSerializer, message)},
                {OperationIdKey, operationId},
                {OperationNameKey, message.GetType().Name}
            };

            // Disposing drops the pending entry, so a later reply is ignored and neither callback
            // runs.
            var envelopeDisposable = new AutoDisposable(() =>
            {
                mPendingResponses.Remove(operationId);
            });

            // A payload of a type other than TResult makes this cast throw inside ProcessEvents.
            var responseHandlers = new ResponseHandlers(payload =>
            {
                onResult((TResult)payload);
            }, onException);
            // Added before sending so the entry exists when the reply is dispatched; Add throws if
            // the id is already pending.
            mPendingResponses.Add(operationId, responseHandlers);

            mPeer.OpCustom(ServiceOperationCode, operationParams, true);

            return envelopeDisposable;
        }

        public void HandleOperationResponse(OperationResponse response)
        {
            // The operation id comes from the deserialized ServiceResponse, not from the Photon
            // response.
            var serviceResponse = ProtobufHelpers.Deserialize<ServiceResponse>(mSerializer, (byte[])response.Parameters[ServiceDataKey]);

            ResponseHandlers handlers;
            if (!mPendingResponses.TryGetValue(serviceResponse.OperationId, out handlers))
            {
                return;
            }
            // Removed before invoking, so each request's callbacks run at most once; unknown or
            // disposed ids were dropped above.
            mPendingResponses.Remove(serviceResponse.OperationId);

            // Any nonzero ReturnCode goes to OnError.
            if (response.ReturnCode == 0)
            {
                handlers.OnResponseReceived(serviceResponse.Payload);
                return;
            }

            var serviceError = new ServiceError();
            // For example, a null Payload with ErrorDescription "timeout" yields an Exception
            // whose message is "timeout".
            if (serviceResponse.Payload != null)
            {
                serviceError = (ServiceError)serviceResponse.Payload;
            }
            else
            {
                serviceError.ErrorMessage = serviceResponse.ErrorDescription;
            }
            handlers.OnError(new Exception(serviceError.ErrorMessage));
        }

        public void HandleStatusChange(StatusCode statusCode)
        {
            // Other codes are ignored, and ConnectFailed is never reset.
            switch (statusCode)
            {
                case StatusCode.Connect:
                    Connected = true;
                    break;
                case StatusCode.Disconnect:
                    Connected = false;
                    break;
                case StatusCode.ExceptionOnConnect:
                    ConnectFailed = true;
                    break;
            }
        }

        public void HandleDebugReturn(DebugLevel level, string message)
        {
            Console.WriteLine("DebugReturn {0}: {1}", level, message);
        }

        public void RegisterEvent<T>(Action<T> handler) where T : ISerializableMessage
        {
            // One handler per type: a second registration for the same T throws ArgumentException.
            mRegisteredEventHandlers.Add(typeof(T), handler);
        }

        public void HandleEvent(EventData eventData)
        {
            var data = (byte[])eventData.Parameters[ServiceDataKey];
            var clientMessage = ProtobufHelpers.Deserialize<PhotonClientMessage>(mSerializer, data);
            // Keyed by the payload's runtime type, so an unregistered type throws
            // KeyNotFoundException; DynamicInvoke calls the handler via reflection.
            var handler = mRegisteredEventHandlers[clientMessage.Payload.GetType()];
            handler.DynamicInvoke(clientMessage.Payload);
        }

        public void Disconnect()
        {
            mPeer.Disconnect();
        }

        private class ResponseHandlers
        {
            public Action<ISerializableMessage> OnResponseReceived { get; private set; }
            public Action<Exception> OnError { get; private set; }

            public ResponseHandlers(Action<ISerializableMessage> onResponseReceived, Action<Exception> onError)
            {
                OnResponseReceived = onResponseReceived;
                OnError = onError;
            }
        }
    }
}
