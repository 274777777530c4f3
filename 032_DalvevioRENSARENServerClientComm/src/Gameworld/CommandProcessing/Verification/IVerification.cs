namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    /// <summary>
    /// Verifies a given value with a given context.
    /// </summary>
    public interface IVerification<T>
    {
        /// <summary>
        /// Returns true if given value is allowed as given by the context.
        /// </summary>
        bool Verify(T value, VerificationContext context);
    }
}
