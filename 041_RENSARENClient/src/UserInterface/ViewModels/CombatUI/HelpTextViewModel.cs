/*
 * Drives two localized help-text strings for the combat UI: a permanent line and a temporary line,
 * each looked up in its own context-keyed table. Context changes come from two sources: the
 * turn-order view model's IsOwn value, bound through a BindingRepository, and mission messages
 * sent when a skill activation starts or spawn selection is left. SetDisplay applies one context
 * to both strings. It clears the permanent line when that line's table lacks the context, but
 * leaves the temporary line as it was. SetSkill replaces the permanent line with a skill's assist
 * text. Dispose unregisters the message handlers and releases the bindings.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization.Messages;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class HelpTextViewModel : IHelpTextViewModel, IDisposable
    {
        private readonly ObservableString mPermanentText = new ObservableString("");
        private readonly ObservableString mTemporaryText = new ObservableString("");
        private readonly BindingRepository mBindings = new BindingRepository();

        public IObservableValue<string> PermanentText
        {
            get { return mPermanentText; }
        }

        public IObservableValue<string> TemporaryText
        {
            get { return mTemporaryText; }
        }

        /// <summary>
        /// Example: YourTurn sets the temporary text to the translated your-turn string and clears
        /// the permanent text, because only EnemyIsSpawning has a permanent entry.
        /// </summary>
        public void SetDisplay(HelpTextContext context)
        {
            LookupAndSet(context, mPermanentText, mPermanentTextLookup, true);
            LookupAndSet(context, mTemporaryText, mTemporaryTextLookup, false);
        }

        /// <summary>
        /// setDefault decides what a missing key does: true empties the text, while false keeps
        /// whatever was shown before.
        /// </summary>
        private void LookupAndSet(HelpTextContext context, ObservableString observable, IDictionary<HelpTextContext, string> lookup, bool setDefault)
        {
            string value;
            if (lookup.TryGetValue(context, out value))
                observable.Value = value;
            else if (setDefault)
                observable.Value = string.Empty;
        }

        public void SetSkill(ISkillData skillData)
        {
            // A null skill resets through the None context, which has no entry in either table, so
            // the permanent text is emptied and the temporary text stays.
            if (skillData != null) 
                mPermanentText.Value = LocalizationManager.Instance.TranslateText(skillData.UiAssistText);
            else 
                SetDisplay(HelpTextContext.None);
        }

        /// <summary>
        /// These strings are translated once, when the instance is created. A language change
        /// afterwards does not update these tables.
        /// </summary>
        private readonly IDictionary<HelpTextContext, string> mPermanentTextLookup = new Dictionary<HelpTextContext, string>(new Dalvevio.Core.Compatibility.AoT.AotCompatibleComparer<HelpTextContext>())
            {
                {HelpTextContext.EnemyIsSpawning, LocalizationManager.Instance.TranslateText("HelpText_WaitingForSpawn")},
            };

        private readonly IDictionary<HelpTextContext, string> mTemporaryTextLookup = new Dictionary<HelpTextContext, string> (new Dalvevio.Core.Compatibility.AoT.AotCompatibleComparer<HelpTextContext>())
            {
                {HelpTextContext.EnemyTurn, LocalizationManager.Instance.TranslateText("HelpText_OpponentsTurn")},
                {HelpTextContext.YourTurn, LocalizationManager.Instance.TranslateText("HelpText_YourTurn")},
                {HelpTextContext.TurnTimedOut, LocalizationManager.Instance.TranslateText("HelpText_TimeOut")},
            };

        private readonly IObservableValue<ITurnOrderViewModel> mTurnOrderProperty;
        private ITurnOrderViewModel mTurnOrder;

        public HelpTextViewModel(IObservableValue<ITurnOrderViewModel> turnOrder)
        {
            mTurnOrderProperty = turnOrder;
            mBindings.BindHierarchicalNotNull(mTurnOrderProperty, OnTurnOrderChanged);
            MissionInstance.Messaging.Register<StartedSkillActivationMessage>(OnStartedSkill);
            MissionInstance.Messaging.Register<LeaveSpawnInfoSelectionMessage>(OnLeaveSpawnSelection);
            mBindings.Initialize();
        }

        private void OnLeaveSpawnSelection(LeaveSpawnInfoSelectionMessage message)
        {
            SetDisplay(HelpTextContext.None);
        }

        private void OnTurnOrderChanged(ITurnOrderViewModel turnOrder, BindingRepository bindings)
        {
            mTurnOrder = turnOrder;
            bindings.Bind(turnOrder.IsOwn, OnTurnChanged);
        }

        private void OnTurnChanged(bool isOwn)
        {
            // An empty current slot means the enemy is still spawning when it is your own turn,
            // and is treated as a timeout when it is the opponent's turn.
            if(isOwn)
            {
                SetDisplay(mTurnOrder.IsCurrentSlotEmpty ? HelpTextContext.EnemyIsSpawning : HelpTextContext.YourTurn);
            }
            else
            {
                SetDisplay(mTurnOrder.IsCurrentSlotEmpty ? HelpTextContext.TurnTimedOut : HelpTextContext.EnemyTurn);
            }
        }

        private void OnStartedSkill(StartedSkillActivationMessage message)
        {
            SetSkill(null);
        }

        public void Dispose()
        {
            // Undoes each message registration made in the constructor, in the same handler pairs,
            // before disposing the binding repository.
            MissionInstance.Messaging.Unregister<StartedSkillActivationMessage>(OnStartedSkill);
            MissionInstance.Messaging.Unregister<LeaveSpawnInfoSelectionMessage>(OnLeaveSpawnSelection);
            mBindings.Dispose();
        }
    }
}
