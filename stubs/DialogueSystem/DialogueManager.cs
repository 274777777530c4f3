// Stand-in for the Dialogue System's DialogueManager and its scene component
// (DialogueSystemController): holds the databases, starts conversations (queuing one that is
// asked for while another runs), tells the manager object and the participants of each step by
// message (OnConversationStart, OnDialogueStart, OnConversationLine, OnConversationResponseMenu,
// OnConversationEnd, OnDialogueEnd), moves a line on after it has been shown long enough, plays
// barks and alerts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueManager
    {
        private static DialogueSystemController sInstance;

        /// <summary>The controller in the scene, made on first use when there is none.</summary>
        public static DialogueSystemController Instance
        {
            get
            {
                if (sInstance == null) sInstance = Object.FindObjectOfType<DialogueSystemController>();
                if (sInstance == null) sInstance = new GameObject("Dialogue Manager").AddComponent<DialogueSystemController>();
                return sInstance;
            }
        }

        internal static void Register(DialogueSystemController controller) { if (sInstance == null) sInstance = controller; }

        public static DatabaseManager DatabaseManager { get { return Instance.DatabaseManager; } }
        public static DialogueDatabase MasterDatabase { get { return Instance.DatabaseManager.MasterDatabase; } }
        public static ConversationController ConversationController { get { return Instance.ConversationController; } }
        public static ConversationState CurrentConversationState { get { var c = Instance.ConversationController; return c != null ? c.CurrentState : null; } }
        public static bool IsConversationActive { get { return Instance.ConversationController != null; } }
        public static string LastAlert { get { return Instance.LastAlert; } }

        public static ActiveConversationRecord StartConversation(string title, bool stopOthers)
        {
            return Instance.StartConversation(title, null, null, -1, stopOthers);
        }

        public static ActiveConversationRecord StartConversation(string title, Transform actor, Transform conversant, int initialDialogueEntryID)
        {
            return Instance.StartConversation(title, actor, conversant, initialDialogueEntryID, false);
        }

        public static ActiveConversationRecord StartConversation(string title, Transform actor, Transform conversant)
        {
            return Instance.StartConversation(title, actor, conversant, -1, false);
        }

        public static void StopAllConversations() { Instance.StopAllConversations(); }

        public static void ShowAlert(string message) { Instance.ShowAlert(message); }

        public static void Bark(string conversationTitle, Transform speaker) { Instance.Bark(conversationTitle, speaker); }
    }

    public class DialogueSystemController : MonoBehaviour
    {
        /// <summary>Seconds a line stays at least, and per character, before it moves on.</summary>
        public float minSubtitleSeconds = 2f;
        public float subtitleCharsPerSecond = 30f;

        private readonly List<ActiveConversationRecord> mQueue = new List<ActiveConversationRecord>();
        private float mLineShownAt;

        public DatabaseManager DatabaseManager { get; private set; } = new DatabaseManager();
        public ConversationController ConversationController { get; private set; }
        public ConversationView ConversationView { get; private set; }
        public string LastAlert { get; private set; }

        protected virtual void Awake() { DialogueManager.Register(this); }

        internal ActiveConversationRecord StartConversation(string title, Transform actor, Transform conversant, int entryID, bool stopOthers)
        {
            Conversation conversation = DatabaseManager.MasterDatabase.GetConversation(title);
            if (conversation == null)
            {
                Debug.LogWarning("Dialogue System: conversation '" + title + "' not found in the database");
                return null;
            }
            var record = new ActiveConversationRecord { Title = title, Actor = actor, Conversant = conversant, InitialDialogueEntryID = entryID };
            if (ConversationController != null)
            {
                if (!stopOthers)
                {
                    mQueue.Add(record);
                    return null;
                }
                StopAllConversations();
            }
            DialogueEntry start = entryID >= 0 ? conversation.GetDialogueEntry(entryID) : conversation.GetFirstDialogueEntry();
            var controller = new ConversationController(DatabaseManager.MasterDatabase, record);
            controller.Ended += OnEnded;
            ConversationController = controller;
            ConversationView = new ConversationView(controller);
            // OnConversationStart, like OnConversationEnd later, goes out with no argument in this
            // stub, while the Dialogue System passes each receiver the Transform of the other
            // participant.
            Send(record, "OnConversationStart", null);
            controller.Start(start);
            return ConversationController == controller ? record : null;
        }

        public void BroadcastDialogueStart(ActiveConversationRecord record) { Send(record, "OnDialogueStart", record); }

        public bool IsQueuedConversation(string title) { return mQueue.Any(r => r.Title == title); }
        public ActiveConversationRecord FirstQueuedConversation() { return mQueue.FirstOrDefault(); }
        public void RemoveQueuedConversation(ActiveConversationRecord record) { mQueue.Remove(record); }

        public void StopAllConversations()
        {
            if (ConversationController != null) ConversationController.Close();
        }

        public void ShowAlert(string message)
        {
            LastAlert = message;
            gameObject.SendMessage("OnShowAlert", message, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Says the first line of the conversation whose condition holds, over the speaker.</summary>
        public void Bark(string title, Transform speaker)
        {
            Conversation c = DatabaseManager.MasterDatabase.GetConversation(title);
            if (c == null) return;
            DialogueEntry start = c.GetFirstDialogueEntry();
            DialogueEntry line = start == null ? null : start.outgoingLinks
                .Select(l => DatabaseManager.MasterDatabase.GetDialogueEntry(l))
                .FirstOrDefault(e => e != null && Lua.IsTrue(e.conditionsString));
            if (line == null) return;
            if (!string.IsNullOrWhiteSpace(line.userScript)) Lua.Run(line.userScript);
            var subtitle = new Subtitle(speaker, null, line);
            if (speaker != null)
            {
                // OnBarkStart and OnBarkLine go out with no argument here. The Dialogue System
                // passes the listener's Transform with OnBarkStart and the Subtitle with
                // OnBarkLine.
                speaker.gameObject.SendMessage("OnBarkStart", SendMessageOptions.DontRequireReceiver);
                UnityGUI.UnityBarkUI ui = speaker.GetComponentInChildren<UnityGUI.UnityBarkUI>();
                if (ui != null) ui.Bark(subtitle);
                speaker.gameObject.SendMessage("OnBarkLine", SendMessageOptions.DontRequireReceiver);
            }
        }

        internal void OnConversationState(ConversationController controller)
        {
            if (controller != ConversationController) return;
            ConversationState state = controller.CurrentState;
            mLineShownAt = Time.time;
            Send(controller.Record, "OnConversationLine", state.subtitle);
            if (state.HasPCResponses)
                Send(controller.Record, "OnConversationResponseMenu", state.pcResponses);
        }

        private void OnEnded(ConversationController controller)
        {
            if (controller != ConversationController) return;
            ConversationController = null;
            ConversationView = null;
            Send(controller.Record, "OnConversationEnd", null);
            Send(controller.Record, "OnDialogueEnd", controller.Record);
        }

        protected virtual void Update()
        {
            ConversationController c = ConversationController;
            if (c == null || c.CurrentState == null || c.CurrentState.HasPCResponses) return;
            string text = c.CurrentState.subtitle.formattedText ?? "";
            float seconds = Mathf.Max(minSubtitleSeconds, text.Length / Mathf.Max(1f, subtitleCharsPerSecond));
            if (Time.time - mLineShownAt >= seconds) c.Continue();
        }

        private void Send(ActiveConversationRecord record, string message, object argument)
        {
            var targets = new List<GameObject> { gameObject };
            if (record != null && record.Actor != null && !targets.Contains(record.Actor.gameObject)) targets.Add(record.Actor.gameObject);
            if (record != null && record.Conversant != null && !targets.Contains(record.Conversant.gameObject)) targets.Add(record.Conversant.gameObject);
            foreach (GameObject go in targets)
            {
                if (argument == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
                else go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
