namespace RENSAREN.Core.Compability.Guid
{
    /// <summary>
    /// The provider Current starts with: passes straight through to System.Guid.NewGuid, which
    /// gives random version 4 GUIDs.
    /// </summary>
    public class DefaultGuidProvider : AGuidProvider
    {
        public override System.Guid NewGuid()
        {
            return System.Guid.NewGuid();
        }
    }
}
