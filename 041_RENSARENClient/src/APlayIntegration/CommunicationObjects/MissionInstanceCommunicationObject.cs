namespace RENSAREN.Client.APlayIntegration.CommunicationObjects {
  using RENSAREN.Client.Interfaces.APlayLibraries;
  using RENSAREN.Client.Mission;
  using RENSAREN.Core.Compability;

  using IMissionInstanceCommunicationTarget = RENSAREN.Client.Interfaces.Mission.IMissionInstanceCommunicationTarget;

  /// <summary>
  /// Passes the server's mission start to the current target; a default target is set at
  /// construction so a start received before the mission sets its own target still has a receiver.
  /// </summary>
  public class MissionInstanceCommunicationObject : MissionInstanceCommunicationObjectSkeleton, IMissionInstanceCommunicationObject
  {
    private readonly TargetCaller<IMissionInstanceCommunicationTarget> mTargetCaller;

    public MissionInstanceCommunicationObject()
    {
      mTargetCaller = new TargetCaller<IMissionInstanceCommunicationTarget>(
        new DefaultMissionInstanceCommunicationTarget());
    }

    public override void onStartMissionForClients()
    {
      mTargetCaller.CallTarget(eventName: "onStartMissionForClients",
        action: target =>
          target.StartMission());
    }

    public IMissionInstanceCommunicationTarget CommunicationTarget
    {
      set { mTargetCaller.Target = value; }
    }
  }
}
