/*
 * Saved progress counter for one achievement; subclasses add their own fields.
 */
namespace RENSAREN.Client.Achievements
{
    public class AnAchievementSnapshot : IAchievementSnapshot
    {
        public int CurrentCount { get; set; }
    }
}
