/*
 * Four description icon names and one description label for a skill. The setters are internal, so
 * only this assembly fills them.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    public class SkillFactsData: ISkillFactsData
    {
        public string DescriptionIcon1 { get; internal set; }
        public string DescriptionIcon2 { get; internal set; }
        public string DescriptionIcon3 { get; internal set; }
        public string DescriptionIcon4 { get; internal set; }
        public string DescriptionLabel1 { get; internal set; }
    }
}
