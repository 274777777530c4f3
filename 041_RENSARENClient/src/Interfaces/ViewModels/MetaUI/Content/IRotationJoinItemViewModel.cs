/*
 * Describes one content item joining the rotation: its content view model, welcome texts, icon,
 * name and stats. Damage is a string while the other stats are integers.
 */
namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content
{
    public interface IRotationJoinItemViewModel
    {
        IContentViewModel ContentViewModel { get; }
        string CharacterIcon { get; set; }
        string WelcomeTitle { get; set; }
        string WelcomeDescription { get; set; }
        int Hitpoints { get; }
        int MovementRange { get; }
        string Damage { get; }
        int AttackRange { get; }
        string CharacterName { get; set; }
    }
}
