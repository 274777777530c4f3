namespace RENSAREN.Client.Mission
{
    /// <summary>
    /// The resource of an IMissionInstance are referenced in the IMissionInstance but they are not 
    /// the responsibility of the IMissionInstance.
    /// </summary>
    public interface IMissionInstanceFactory
    {
        /// <summary>
        /// Builds a mission instance from the data; it gives no result back, so the instance has to
        /// be obtained by other means.
        /// </summary>
        void CreateMissionInstance( MissionInstanceData missionInstanceData );
    }
}
