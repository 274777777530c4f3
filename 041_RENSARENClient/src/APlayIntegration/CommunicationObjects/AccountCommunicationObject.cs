/*
 * Adds no members of its own; the skeleton base supplies the behavior, and this class only exposes
 * it as the client's IAccountCommunicationObject.
 */
namespace RENSAREN.Client.APlayIntegration.CommunicationObjects {
  using Dalvevio.Core.Compatibility.Serialization;

  using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
  using RENSAREN.Client.Interfaces.APlayLibraries;
  using PrilaVik.Generated.Intern.Client;

  public class AccountCommunicationObject : AccountCommunicationObjectSkeleton, IAccountCommunicationObject
  {
  }
}
