/*
 * Copies a character's texts, icon and combat stats from the static game data singleton into flat
 * properties for one rotation join item. The character is keyed by the content view model's game
 * logic id. Every value is read once in the constructor, so later changes to the static data are
 * not reflected.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    public class RotationJoinItemViewModel: IRotationJoinItemViewModel
    {
        private IContentViewModel mContentViewModel;

        public IContentViewModel ContentViewModel
        {
            get { return mContentViewModel; }
            set { mContentViewModel = value; }
        }

        public RotationJoinItemViewModel(IContentViewModel contentViewModel)
        {
            ContentViewModel = contentViewModel;
            var gid = contentViewModel.GameLogicId;
            var character = RENSAREN.ServerClientCommons.Metagameplay.StaticGameData.Instance.Characters[gid];
            WelcomeTitle = character.RotationWelcomeTitle;
            WelcomeDescription = character.RotationWelcomeDescription;
            CharacterIcon = character.Icon;
            CharacterName = character.DisplayName;
            Hitpoints = character.Hitpoints;
            MovementRange = character.MovementRange;
            // Damage and attack range come only from the first skill, so the character must have
            // at least one skill.
            var skill = character.Skills[0];
            var damage = skill.Damage;
            Damage = damage.ToString(System.Globalization.CultureInfo.InvariantCulture);
            var critDamage = skill.CriticalDamage;
            // With a positive critical bonus, damage is shown as a range. For example, damage 10
            // and crit 5 give "10-15"; otherwise it stays "10".
            if (critDamage > 0) Damage = string.Format("{0}-{1}", damage, damage + critDamage);
            AttackRange = skill.AttackRange;
        }

        public string CharacterName { get; set; }
        public string CharacterIcon { get; set; }
        public string WelcomeTitle { get; set; }
        public string WelcomeDescription { get; set; }
        public int Hitpoints { get; set; }
        public int MovementRange { get; set; }
        public string Damage { get; set; }
        public int AttackRange { get; set; }
    }
}
