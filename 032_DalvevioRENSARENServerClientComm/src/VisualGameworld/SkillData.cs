/*
 * Plain holder for a skill's name, texts, icon and two tooltip objects; every property starts
 * null.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld {
    public class SkillData {
        public string Name { get; set; }
        public ITooltipTemplateReady Description { get; set; }
        public string ShortDescription { get; set; }
        public string Icon { get; set; }
        public ITooltipTemplateReady DynamicTooltip { get; set; }
    }
}
