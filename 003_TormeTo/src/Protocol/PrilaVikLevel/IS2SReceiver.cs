/*
 * Server-to-server receiver at the PrilaVik level. It covers introduction, entity requests, id
 * replacement, keyed lookups, client tracking, entity takeover and ownership, membership, groups,
 * and which clients and servers each entity is introduced to. holdsBackEntity is the only member
 * that returns a value.
 */
using TormeTo.DataTypes;
using TormeTo.Protocol.APlayLevel;
namespace TormeTo.Protocol.PrilaVikLevel
{
	public interface IS2SReceiver
	{
		void onIntroductionCompleteByMaster(APDateTime SyncedTime__, ulong Id__, byte RoleId__);
		void onIntroductionComplete(ulong Id__, byte RoleId__);
		void onRequestEntity(ulong entityId__);
		void onReplacedEntityId(ulong oldId__, ulong newId__);
		void onReturnMessage(uint ReturnId__, RawData Data__);
		/// <summary>
		/// Lookups come in string-key and long-key variants. Each request, answer, register and
		/// deregister call takes the key and a type id, and answers and registrations also carry an
		/// entity id.
		/// </summary>
		void onRequestS2SByString(string key__, ushort type__);
		void onRequestS2SByLong(long key__, ushort type__);
		void onAnswerS2SForString(string key__, ushort type__, ulong foundId__);
		void onAnswerS2SForLong(long key__, ushort type__, ulong foundId__);
		void onRegisterS2SEntityForString(string key__, ushort type__, ulong entityId__);
		void onDeRegisterS2SEntityForString(string key__, ushort type__);
		void onRegisterS2SEntityForLong(long key__, ushort type__, ulong entityId__);
		void onDeRegisterS2SEntityForLong(long key__, ushort type__);
		void onClientConnected(ulong clientId__, byte Role__);
		void onSetClientRole(ulong clientId__, byte Role__);
		void onClientDisconnected(ulong clientId__);
		bool holdsBackEntity(ulong Entity__);
		void onIntroduceSharedEntity(ulong Entity__, ushort Type__, RawData Data__);
		/// <summary>
		/// Hands over an entity together with its owner clients and the clients and servers it was
		/// introduced to.
		/// </summary>
		void onTakeOverEntity(ulong Entity__, ClientList OwnerClients__, ClientList IntroducedClients__, ServerList IntroducedServers__);
		void onSharedFieldEvent(ulong Entity__, ushort Field__, RawData Data__);
		void onSharedEntityAddOwner(ulong Entity__, ulong Client__);
		void onSharedEntityRemoveOwner(ulong Entity__, ulong Client__);
		void onSharedEntityMemberAdd(ulong Entity__, ulong Member__);
		void onSharedEntityMemberRemove(ulong Entity__, ulong Member__);
		void onSharedEntityJoinGroup(ulong Entity__, ulong Group__);
		void onSharedEntityLeaveGroup(ulong Entity__, ulong Group__);
		/// <summary>
		/// The I-prefixed and the Is/NoLonger introduction callbacks come in client and server
		/// forms; client ids are ulong and server ids are uint.
		/// </summary>
		void onIIntroducedEntityForClient(ulong Entity__, ulong Client__);
		void onIIntroducedEntityForServer(ulong Entity__, uint Server__);
		void onIsIntroducedEntityForClient(ulong Entity__, ulong Client__);
		void onNoLongerIntroducedEntityForClient(ulong Entity__, ulong Client__);
		void onIsIntroducedEntityForServer(ulong Entity__, uint Server__);
		void onNoLongerIntroducedEntityForServer(ulong Entity__, uint Server__);
		void onILostInterestInEntity(ulong Entity__);
	}
}
