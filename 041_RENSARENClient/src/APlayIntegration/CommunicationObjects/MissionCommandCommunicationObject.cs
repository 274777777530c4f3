/*
 * Ties the generated mission-command skeleton to the client's IMissionCommandCommunicationObject
 * interface without adding members.
 */
using RENSAREN.Client.Interfaces.APlayLibraries;

namespace RENSAREN.Client.APlayIntegration.CommunicationObjects
{
	public class MissionCommandCommunicationObject : MissionCommandCommunicationObjectSkeleton, IMissionCommandCommunicationObject
	{
	}
}
