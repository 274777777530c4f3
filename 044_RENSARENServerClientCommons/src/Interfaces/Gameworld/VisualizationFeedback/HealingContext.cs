/*
 * Labels the source of healing: none, a skill, or backup.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback
{
    public enum HealingContext
    {
        None, 
        Skill, 
        Backup
    }
}
