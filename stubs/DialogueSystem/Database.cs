// Stand-in for the Dialogue System's database: conversations of dialogue entries joined by links,
// each entry with its actor, text, Lua condition and Lua script; looked up by title or id.
using System.Collections.Generic;
using System.Linq;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>
    /// Links in this stub have no priority field, unlike the Dialogue System's links, so every link
    /// out of an entry counts alike.
    /// </summary>
    public class Link
    {
        public Link() { }
        public Link(int originConversationID, int originDialogueID, int destinationConversationID, int destinationDialogueID)
        {
            this.originConversationID = originConversationID;
            this.originDialogueID = originDialogueID;
            this.destinationConversationID = destinationConversationID;
            this.destinationDialogueID = destinationDialogueID;
        }

        public int originConversationID;
        public int originDialogueID;
        public int destinationConversationID;
        public int destinationDialogueID;
    }

    public class DialogueEntry
    {
        public int id;
        public int conversationID;
        public string Title = "";
        /// <summary>The actor who speaks the line; the player's entries are the responses.</summary>
        public int ActorID;
        public int ConversantID;
        public bool isPlayer;
        public string DialogueText = "";
        public string MenuText = "";
        public string conditionsString = "";
        public string userScript = "";
        public List<Link> outgoingLinks = new List<Link>();

        public string currentDialogueText { get { return DialogueText; } }
        public string responseButtonText { get { return string.IsNullOrEmpty(MenuText) ? DialogueText : MenuText; } }
    }

    public class Conversation
    {
        public int id;
        public string Title = "";
        public int ActorID;
        public int ConversantID;
        public bool showAsBark;
        public bool pauseGameUntilCompleted;
        public bool triggersCutscene;
        public bool createNewRestartPointAfterDialog;
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();

        public DialogueEntry GetDialogueEntry(int dialogueEntryID)
        {
            return dialogueEntries.FirstOrDefault(e => e.id == dialogueEntryID);
        }

        /// <summary>The START entry: the one of id 0, else the first.</summary>
        public DialogueEntry GetFirstDialogueEntry()
        {
            return GetDialogueEntry(0) ?? dialogueEntries.FirstOrDefault();
        }
    }

    public class DialogueDatabase
    {
        public List<Conversation> conversations = new List<Conversation>();

        public Conversation GetConversation(string conversationTitle)
        {
            return conversations.FirstOrDefault(c => c.Title == conversationTitle);
        }

        public Conversation GetConversation(int conversationID)
        {
            return conversations.FirstOrDefault(c => c.id == conversationID);
        }

        public DialogueEntry GetDialogueEntry(int conversationID, int dialogueEntryID)
        {
            Conversation c = GetConversation(conversationID);
            return c != null ? c.GetDialogueEntry(dialogueEntryID) : null;
        }

        public DialogueEntry GetDialogueEntry(Link link)
        {
            return link != null ? GetDialogueEntry(link.destinationConversationID, link.destinationDialogueID) : null;
        }

        /// <summary>Adds the other database's conversations (those of a title not yet present).</summary>
        public void Add(DialogueDatabase database)
        {
            if (database == null) return;
            foreach (Conversation c in database.conversations)
                if (GetConversation(c.Title) == null) conversations.Add(c);
        }
    }

    /// <summary>Holds the loaded databases merged into the master database.</summary>
    public class DatabaseManager
    {
        private readonly List<DialogueDatabase> mLoaded = new List<DialogueDatabase>();

        public DialogueDatabase MasterDatabase { get; private set; } = new DialogueDatabase();

        public void Add(DialogueDatabase database)
        {
            if (database == null || mLoaded.Contains(database)) return;
            mLoaded.Add(database);
            MasterDatabase.Add(database);
        }

        public void Remove(DialogueDatabase database)
        {
            if (!mLoaded.Remove(database)) return;
            MasterDatabase = new DialogueDatabase();
            foreach (DialogueDatabase d in mLoaded) MasterDatabase.Add(d);
        }
    }
}
