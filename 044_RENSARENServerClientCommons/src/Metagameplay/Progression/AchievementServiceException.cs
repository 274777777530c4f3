/*
 * Exception the adapter throws when the service hands it a null achievement.
 */
using System;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
    public class AchievementServiceException : Exception
    {
        public AchievementServiceException(string message) : base(message)
        {
        }
    }
}
