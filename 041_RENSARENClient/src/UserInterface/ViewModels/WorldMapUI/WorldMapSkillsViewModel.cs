/*
 * World map variant of the skills view model, adding nothing to ASkillsViewModel beyond passing
 * the visual entity and the active entity through.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;

namespace RENSAREN.Client.UserInterface.ViewModels.WorldMapUI
{
    public class WorldMapSkillsViewModel : ASkillsViewModel
    {
        public WorldMapSkillsViewModel(
                    Visualization.Agents.IGenericVisualEntity visualEntity,
                    Selection.IActiveEntity activeEntity) : 
                base(
                    visualEntity,
                    activeEntity)
        {
        }
    }
}
