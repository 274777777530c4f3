/*
 * Turns a PerkComponent into an inventory-style item view model. The constructor resolves the
 * perk's skill ids against static data into SelectedItemSkills sorted by skill order, and builds
 * up to three modification text blocks for the bonus, rage and malus texts. InitModificationText
 * rebuilds the ModificationText list from those blocks at construction and after every Update.
 * Name, icon and description are read live from the perk.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.Common
{
    public class PerkViewModel : InventoryItemViewModel, IPerkViewModel
    {
        private PerkComponent mPerk;
        private ModificationTextComponent mBonusComponent;
        private ModificationTextComponent mMalusComponent;
        private ModificationTextComponent mRageComponent;

        /// <summary>
        /// Declared with new, so these hide the base members. Code holding the object as
        /// InventoryItemViewModel sees the base values, not these.
        /// </summary>
        public new bool IsVisibleInUi { get; } = true;
        public new int Stage { get; } = -1;

        public PerkViewModel(Entity entity, PerkComponent perk, IStaticData staticData) : base(entity, staticData)
        {
            mPerk = perk;
            isBad = false;

            // Skill ids missing from static data are dropped without notice, and the rest are
            // added in ascending Order. For example, ids 7 and 3 whose skills have Order 2 and 1
            // end up as 3, then 7.
            if(mPerk.Skills != null)
            {
                var skills = new List<SkillDefinition>();
                foreach(var skillId in mPerk.Skills)
                {
                    SkillDefinition skill;
                    if(staticData.GameData.Skills.TryGet(skillId, out skill))
                    {
                        skills.Add(skill);
                    }
                }

                foreach(var skill in skills.OrderBy((skill) => skill.Order))
                {
                    SelectedItemSkills.Add(skill.Id);
                }
            }

            // Each block is created only for a non-empty text list, and the rage block is marked
            // as both bonus and rage. A null or empty list leaves its field null, so that block is
            // left out.
            if(mPerk.BoniText != null && mPerk.BoniText.Count > 0)
            {
                mBonusComponent = new ModificationTextComponent() { IsBonus = true, Text = perk.BoniText };
            }

            if (mPerk.RageText != null && mPerk.RageText.Count > 0)
            {
                mRageComponent = new ModificationTextComponent() { IsBonus = true, IsRage = true, Text = perk.RageText };
            }

            if (mPerk.MaliText != null && mPerk.MaliText.Count > 0)
            {
                mMalusComponent = new ModificationTextComponent() { IsBonus = false, Text = perk.MaliText };
            }

            Color = ColorManager.Get(ColorManager.Scheme.Perks);

            InitModificationText();
        }

        /// <summary>
        /// Clearing first keeps repeated calls from duplicating entries; the order is always bonus,
        /// rage, malus.
        /// </summary>
        private void InitModificationText()
        {
            ModificationText.Clear();
            if (mBonusComponent != null)
            {
                ModificationText.Add(mBonusComponent);
            }
            if (mRageComponent != null)
            {
                ModificationText.Add(mRageComponent);
            }
            if (mMalusComponent != null)
            {
                ModificationText.Add(mMalusComponent);
            }
        }

        /// <summary>
        /// base.Update runs first, then the list is rebuilt from the blocks made in the
        /// constructor, which nothing here refreshes from the perk.
        /// </summary>
        public override void Update()
        {
            base.Update();
            InitModificationText();
        }

        public override string IconPath
        {
            get { return mPerk.IconPath; }
        }

        public override string ItemName
        {
            get { return mPerk.Name; }
        }

        public override string Description
        {
            get { return mPerk.Description; }
        }

        public new Color Color { get; private set; }

        public new bool isBad { get; }
    }
}
