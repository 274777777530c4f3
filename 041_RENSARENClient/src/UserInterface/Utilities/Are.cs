namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Readability extension. This class provides common used comparison methods to some primitve types.
    /// </summary>
    public static class Are
    {
        /// <summary>
        /// Checks if both arguments are true. 
        /// </summary>
        /// <param name="lhs">Boolean value to combine.</param>
        /// <param name="rhs">Boolean value to combine.</param>
        /// <returns>true if both values are true, false otherwise.</returns>
        public static bool BothTrue(bool lhs, bool rhs)
        {
            // Plain && combination, so rhs is already evaluated when it is passed in.
            return lhs && rhs;
        }
    }
}
