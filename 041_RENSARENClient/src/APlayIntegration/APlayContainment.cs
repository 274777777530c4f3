/*
 * APlayContainment takes a game-client adapter from its caller and creates its own metagameplay
 * adapter, then offers both through the IAPlayContainment interface. The client adapter is exposed
 * twice, through two interface views of the same object. InitializeMetaGameplay fills the
 * metagameplay adapter with the server channel, data, a time provider and credentials.
 * CreateMissionCommunicationAdapter builds a new mission adapter from the channels in a
 * MissionInfo, bound to the client's contained connection. RejectLogin raises RejectedLogin to
 * whoever subscribed.
 */
using System;

using PrilaVik.Generated.Intern.Client;

using RENSAREN.Client.APlayIntegration.Adapter;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.Client.APlayIntegration
{
	public class APlayContainment : IAPlayContainment
	{
		private readonly GameClientCommunicationAdapter		mClientCommunication;
		private readonly MetaGameplayCommunicationAdapter	mMetaGameplayCommunicationAdapter;

		private readonly JsonFxSerializer					mSerializer;

		private Action										mRejectedLoginDelegate = null;

		public APlayContainment(GameClientCommunicationAdapter gameClientCommunicationAdapter)
		{
			mClientCommunication = gameClientCommunicationAdapter;
			mSerializer = new JsonFxSerializer (false);
			mMetaGameplayCommunicationAdapter = new MetaGameplayCommunicationAdapter ();
		}

		/// <summary>
		/// GameClientCommunicationAdapter and ClientCommunication return the same instance, so a
		/// connection set through one view is visible through the other.
		/// </summary>
		public IGameClientCommunicationAdapter GameClientCommunicationAdapter { get { return mClientCommunication; } }
		public IMetaGameplayCommunicationAdapter MetaGameplayCommunicationAdapter { get { return mMetaGameplayCommunicationAdapter; } }
		public IContainedGameClientConnection ClientCommunication { get { return mClientCommunication; } }
		
		public void InitializeMetaGameplay(IAccountCommunicationObject accountCommunicationObject, IMetaGameplayCommunicationObject metaGameplayCommunicationObject, MetaGameplayData metaGameplayData)
		{
			// The credentials carry only the account hash taken from the metagameplay channel.
			UserCredentials userCredentials = new UserCredentials (metaGameplayCommunicationObject.AccountHash);

			// Init runs on the single adapter made in the constructor, with a new TimeProvider on
			// every call.
			mMetaGameplayCommunicationAdapter.Init (metaGameplayCommunicationObject, metaGameplayData, new Dalvevio.Core.Compatibility.TimeProvider(), userCredentials);	
		}
		
		public void RejectLogin()
		{
            // With no subscribers the delegate is null and the call does nothing.
            if (mRejectedLoginDelegate != null) mRejectedLoginDelegate();
		}

		public IMissionCommunicationAdapter CreateMissionCommunicationAdapter(MissionInfo missionInfo)
		{
			IGameworldCommunicationObject gameworldChannel = missionInfo.GameworldChannel;
			IMissionInstanceCommunicationObject missionInstanceChannel = missionInfo.MissionInstanceChannel;
			IMissionCommandCommunicationObject commandChannel = missionInfo.MissionCommandChannel;

			// Each call returns a new adapter, so adapters made earlier keep their own channel
			// references.
			return new MissionCommunicationAdapter(gameworldChannel, missionInstanceChannel, commandChannel, mClientCommunication.ContainedObject);
		}

		/// <summary>
		/// Handlers combine into the one private delegate that RejectLogin invokes.
		/// </summary>
		public event Action RejectedLogin
		{
			add { mRejectedLoginDelegate += value; }
			remove { mRejectedLoginDelegate -= value; }
		}
	}
}
