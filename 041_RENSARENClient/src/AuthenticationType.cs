namespace RENSAREN.Client
{
    /// <summary>
    /// Specifies the authentication method which will be used for login
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// The chosen value decides which login path the client takes.
        /// </summary>
        Steam,
        SSO,
        Mobile,
        FacebookHack,
        /// <summary>
        /// Kept last; used when no other method applies.
        /// </summary>
        Default,
        Standalone
    }
}
