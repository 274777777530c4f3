/*
 * Notified with the id of a participant who leaves the mission.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public interface IMission
	{
		void OnParticipantLeftMission(ulong participantId);
	}
}
