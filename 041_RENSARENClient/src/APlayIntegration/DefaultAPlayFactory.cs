/*
 * Builds the client-side object for each object type the interface asks for, one method per type,
 * and returns a new instance on every call. The factory holds only the three dependencies given to
 * its constructor and hands them on. The containment goes to the game connection and the
 * metagameplay object, the instrumentation to the connection alone, and the static data to the
 * metagameplay object alone. The account object list is the only object built by a static factory
 * around an implementation it is given, not by a constructor.
 */
using PrilaVik.Generated.Intern.Client;

using RENSAREN.Client.APlayIntegration.CommunicationObjects;
using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;

namespace RENSAREN.Client.APlayIntegration
{
	/// <summary>
	/// Creates the client side object for every object the server introduces. The connection and
	/// the metagameplay object get the containment, so what they receive reaches the adapters; all
	/// other objects need nothing but their skeleton.
	/// </summary>
	public class DefaultAPlayFactory : IUserClassFactory
	{
		private readonly IAPlayContainment						mAPlayContainment;
		/// <summary>
		/// Read only by the metagameplay object, which builds the match-specific data of an
		/// accepted mission from it.
		/// </summary>
		private readonly IStaticData							mStaticData;
		/// <summary>
		/// Passed to the game client connection and to nothing else.
		/// </summary>
		private readonly IInstrumentation						mInstrumentation;

		/// <summary>
		/// No argument is checked here; a null is only stored and reaches the objects built later.
		/// </summary>
		public DefaultAPlayFactory(IAPlayContainment aPlayContainment, IStaticData staticData, IInstrumentation instrumentation)
		{
			mAPlayContainment = aPlayContainment;
			mStaticData = staticData;
			mInstrumentation = instrumentation;
		}

		/// <summary>
		/// Objects without dependencies are created with no arguments, and each call yields a
		/// distinct instance.
		/// </summary>
		public __IAccountCommunicationObjectAPEvents CreateAccountCommunicationObjectEvents() { return new AccountCommunicationObject(); }
		public __IActionResponseAPEvents CreateActionResponseEvents() { return new ActionResponse(); }
		public __ILoadoutResponseForServerAPEvents CreateLoadoutResponseForServerEvents() { return new LoadoutResponseForServer(); }
		public __IInventoryResponseForServerAPEvents CreateInventoryResponseForServerEvents() { return new InventoryResponseForServer(); }
		public __IAnClientConnectionAPEvents CreateAnClientConnectionEvents() { return new AnClientConnection(); }
		/// <summary>
		/// The connection gets the containment and the instrumentation.
		/// </summary>
		public __IGameClientConnectionAPEvents CreateGameClientConnectionEvents() { return new GameClientConnection(mAPlayContainment, mInstrumentation); }
		public __IServerCommunicationObjectAPEvents CreateServerCommunicationObjectEvents() { return new ServerCommunicationObject(); }
		public __IGameworldCommunicationObjectAPEvents CreateGameworldCommunicationObjectEvents() { return new GameworldCommunicationObject(); }
		/// <summary>
		/// Gets the containment and static data it needs to turn an accepted mission into player
		/// infos, match data and a mission adapter.
		/// </summary>
		public __IMetaGameplayCommunicationObjectAPEvents CreateMetaGameplayCommunicationObjectEvents() { return new MetaGameplayCommunicationObject(mAPlayContainment, mStaticData); }
		public __ISendServerMessageResponseAPEvents CreateSendServerMessageResponseEvents() { return new SendServerMessageResponse(); }
		public __IMissionInstanceCommunicationObjectAPEvents CreateMissionInstanceCommunicationObjectEvents() { return new MissionInstanceCommunicationObject(); }
		public __IMissionCommandCommunicationObjectAPEvents CreateMissionCommandCommunicationObjectEvents() { return new MissionCommandCommunicationObject(); }
		/// <summary>
		/// The only method that takes an argument; the list object is built around the
		/// implementation it receives.
		/// </summary>
		public IAccountCommunicationObjectListEvents CreateAccountCommunicationObjectListEvents(IAccountCommunicationObjectListImpl impl) { return Interfaces.APlayLibraries.AccountCommunicationObjectList.CreateForAPlay(impl); }
	}
}
