/*
 * Pairs a partner id with a stored display name.
 */
namespace RENSAREN.Client.Savegames
{
    public class SavegamePartner
    {
        public string Id { get; set; }
        public string LastKnownDisplayName { get; set; }
    }
}
