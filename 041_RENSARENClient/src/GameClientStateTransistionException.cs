/*
 * Exception whose message names the rejected target state, for example "Invalid state transistion
 * to 'Connected'".
 */
namespace RENSAREN.Client
{
    using System;

    public class GameClientStateTransistionException : Exception
    {
        public GameClientStateTransistionException(GameClientState newState) 
            : base(string.Format("Invalid state transistion to '{0}'", newState))
        {
        }
    }
}
