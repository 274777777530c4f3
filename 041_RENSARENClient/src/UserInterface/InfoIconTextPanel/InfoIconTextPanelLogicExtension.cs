/*
 * Fills the panel's icon and text from one of several sources: a skill content view model, a skill
 * view model, a shell content view model, or a plain icon and name pair. Each setter registers two
 * one-time bindings on the shared repository. The icon string goes through IconPathes.Button into
 * the Icon texture, and the text goes through the localization manager's translation into the Text
 * label. The setter then calls Initialize.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Unity.LocalizationManagment;
using UnityEngine;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.InfoIconTextPanel
{
    public partial class InfoIconTextPanelLogic
    {
        public void SetSkillData(ISkillContentViewModel skillData)
        {
            mBindings.BindOnce<string, string>(skillData.Icon, Image.Texture(Icon), IconPathes.Button);
            mBindings.BindOnce<string, string>(skillData.Description, Element.Text(Text), v => LocalizationManager.Instance.TranslateText(v));

            mBindings.Initialize();
        }

        public void SetSkillData(ISkillViewModel skillData)
        {
            mBindings.BindOnce<string, string>(skillData.Icon, Image.Texture(Icon), IconPathes.Button);
            mBindings.BindOnce<string, string>(skillData.Description, Element.Text(Text), v => LocalizationManager.Instance.TranslateText(v));

            mBindings.Initialize();
        }

        public void SetShellDescriptionData(IShellContentViewModel viewModel)
        {
            mBindings.BindOnce<string, string>(viewModel.Icon, Image.Texture(Icon), IconPathes.Button);
            // The shell's text comes from its skill's description, so viewModel.Skill must not be
            // null or this line throws.
            mBindings.BindOnce<string, string>(viewModel.Skill.Description, Element.Text(Text), v => LocalizationManager.Instance.TranslateText(v));

            mBindings.Initialize();
        }

        public void SetFactionData(string icon, string name)
        {
            mBindings.BindOnce<string, string>(icon, Image.Texture(Icon), IconPathes.Button);
            mBindings.BindOnce<string, string>(name, Element.Text(Text), v => LocalizationManager.Instance.TranslateText(v));

            mBindings.Initialize();
        }
    }
}
