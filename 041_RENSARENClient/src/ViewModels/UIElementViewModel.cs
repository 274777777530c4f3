using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface.ViewModels.Common;

namespace RENSAREN.Client.ViewModels
{
    public interface IUIElementViewModel
    {
        /// <summary>
        /// Gets the name of the item.
        /// </summary>
        /// <value>
        /// The name of the item.
        /// </value>
        string ItemName { get; }

        /// <summary>
        /// Gets the icon path.
        /// </summary>
        /// <value>
        /// The icon path.
        /// </value>
        string IconPath { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is two slot item.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is two slot item; otherwise, <c>false</c>.
        /// </value>
        bool IsTwoSlotItem { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        void Update();
    }

    public class UIElementViewModel : IUIElementViewModel, INavigableViewModel
    {
        public Entity Entity { get; private set; }

        public string IconPath { get; private set; }

        public string ItemName { get; private set; }

        public bool IsTwoSlotItem { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// The two-slot flag is never set here and stays false.
        /// </summary>
        public UIElementViewModel(string name, string description, string iconPath)
        {
            IconPath = iconPath;
            ItemName = name;
            Description = description;
        }

        /// <summary>
        /// Builds a display entry from a skill definition. The description holds the localisation
        /// reference of the first description content, not resolved text.
        /// </summary>
        public static UIElementViewModel FromSkill(SkillDefinition skill)
        {
            var iconPath = skill.Icon;
            var name = skill.Name;
            var description = "";

            // A skill with no description contents gets an empty description instead of failing on
            // the call to first.
            if (skill.Description.Contents.Any())
            {
                description = skill.Description.Contents.First().LocaRef;
            }

            return new UIElementViewModel(name, description, iconPath);
        }

        public void Update()
        {
        }
    }
}
