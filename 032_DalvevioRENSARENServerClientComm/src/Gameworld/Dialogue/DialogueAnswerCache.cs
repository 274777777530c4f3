/*
 * Keeps dialogue answers in the order they were added. Answers can be added, removed or cleared,
 * and GetFirst returns the oldest remaining answer, or null when none are left.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue
{
    public class DialogueAnswerCache
    {
        private List<DialogueAnswer> mAnswers = new List<DialogueAnswer>();

        public void Add(DialogueAnswer answer)
        {
            mAnswers.Add(answer);
        }

        public void Clear()
        {
            mAnswers.Clear();
        }

        public void Remove(DialogueAnswer answer)
        {
            mAnswers.Remove(answer);
        }

        public DialogueAnswer GetFirst()
        {
            return mAnswers.Any() ? mAnswers.First() : null;
        }
    }
}
