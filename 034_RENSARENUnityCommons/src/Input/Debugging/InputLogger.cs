/*
 * Keeps a debug trail of input-map changes. PushInputMap and PopInputMap mirror a stack of
 * InputMapObject entries, and each push, pop or info line is added as text to ActionList. The
 * shared Instance is created on first access, and ActionList is trimmed so it holds at most the 20
 * newest lines.
 */
namespace RENSAREN.UnityCommons.Input.Debugging
{
    using System.Collections.Generic;

    public class InputLogger
    {
        private static InputLogger sInstance;

        public static InputLogger Instance
        {
            get
            {
                if (sInstance == null)
                    sInstance = new InputLogger();
                return sInstance;
            }
        }

        public Stack<InputMapObject> InputMapStack = new Stack<InputMapObject>();

        public InputMapObject LockMap;
        public Queue<string> ActionList = new Queue<string>();

        private const int MAX_QUEUE_LENGTH = 20;

        public void PushInputMap(InputMapObject mapObject)
        {
            InputMapStack.Push(mapObject);

            ActionList.Enqueue(string.Format("Push: {0}", mapObject));

            CheckForDequeue();
        }

        public void AddDebugInfo(string infoText)
        {
            ActionList.Enqueue("Info: " + infoText);

            CheckForDequeue();
        }

        public void PopInputMap()
        {
            InputMapObject popMap = null;

            if (InputMapStack.Count > 0)
                popMap = InputMapStack.Pop();

            // On an empty stack popMap stays null, which string.Format prints as empty text, so
            // the line reads just "Pop: ".
            ActionList.Enqueue(string.Format("Pop: {0}", popMap));

            CheckForDequeue();
        }

        private void CheckForDequeue()
        {
            // Each add enqueues one line and this drops one, so the count never passes 20: the
            // 21st line evicts the oldest.
            if (ActionList.Count > MAX_QUEUE_LENGTH)
                ActionList.Dequeue();
        }
        
        public void ClearActionList()
        {
            ActionList.Clear();
        }
    }
}
