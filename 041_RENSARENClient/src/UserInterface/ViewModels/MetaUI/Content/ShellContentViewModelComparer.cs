/*
 * Sorts shell view models by their skill's AetherCosts from low to high, and treats equal costs as
 * equal.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
    internal class ShellContentViewModelComparer : IComparer<RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IShellContentViewModel>
    {
        public int Compare(RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IShellContentViewModel lhs, RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IShellContentViewModel rhs)
        {
            var comparison = 0;

            // For example, costs 3 and 5 give -1, costs 5 and 3 give 1, and costs 4 and 4 leave 0.
            if (lhs.Skill.AetherCosts < rhs.Skill.AetherCosts)
                comparison = -1;
            else if (lhs.Skill.AetherCosts > rhs.Skill.AetherCosts)
                comparison = 1;

            return comparison;
        }
    }
}
