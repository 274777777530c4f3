/*
 * Read-only skill facts with four description icons but only one description label.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface ISkillFactsData {

        string DescriptionIcon1 { get; }

        string DescriptionIcon2 { get; }

        string DescriptionIcon3 { get; }

        string DescriptionIcon4 { get; }

        string DescriptionLabel1 { get; }

    }
}
