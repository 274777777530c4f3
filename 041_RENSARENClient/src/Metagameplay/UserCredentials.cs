/*
 * Holds the entity identifier given at construction behind IUserCredentials; it can also be
 * reassigned later.
 */
using System;
using RENSAREN.Client.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay
{
    public class UserCredentials : IUserCredentials
    {
        public string EntityId { get; set; }

        public UserCredentials(String entityId)
        {
            EntityId = entityId;
        }
    }
}
