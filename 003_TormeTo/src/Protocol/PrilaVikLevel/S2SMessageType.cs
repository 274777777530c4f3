/*
 * Fixes the numeric type code of each server-to-server message. Every member has an explicit
 * value, so the number sent for a message never depends on the order of declaration.
 */
namespace TormeTo.Protocol.PrilaVikLevel
{
	/// <summary>
	/// Type numbers of the server to server messages, as S2SSender writes them and S2SReceiver
	/// reads them.
	/// </summary>
	public enum S2SMessageType : ushort
	{
		/// <summary>
		/// Values run without gaps from 0 to 31 and fit the ushort base type. Appending a new type
		/// at the end keeps every existing code unchanged; renumbering changes what each number
		/// means to a side that reads it.
		/// </summary>
		Introduction = 0,
		Introduction2ndRooms = 1,
		RequestEntity = 2,
		ReplacedEntityId = 3,
		ReturnMessage = 4,
		IntroduceSharedEntity = 5,
		TakeOverEntity = 6,
		SharedFieldEvent = 7,
		SharedEntityAddOwner = 8,
		SharedEntityRemoveOwner = 9,
		SharedEntityMemberAdd = 10,
		SharedEntityMemberRemove = 11,
		SharedEntityJoinGroup = 12,
		SharedEntityLeaveGroup = 13,
		IIntroducedEntityForClient = 14,
		IIntroducedEntityForServer = 15,
		IsIntroducedEntityForClient = 16,
		NoLongerIntroducedEntityForClient = 17,
		IsIntroducedEntityForServer = 18,
		NoLongerIntroducedEntityForServer = 19,
		ILostInterestInEntity = 20,
		RequestS2SForString = 21,
		RequestS2SForLong = 22,
		AnswerS2SForString = 23,
		AnswerS2SForLong = 24,
		RegisterS2SEntityForString = 25,
		DeRegisterS2SEntityForString = 26,
		RegisterS2SEntityForLong = 27,
		DeRegisterS2SEntityForLong = 28,
		ClientConnected = 29,
		SetClientRole = 30,
		ClientDisconnected = 31
	}
}
