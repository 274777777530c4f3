/*
 * Keeps the console's command history as a list that is persisted to PlayerPrefs as one
 * semicolon-joined string. It also draws the position label and a fading overlay of all entries.
 * ConsoleModule calls OnExecute after each command, ChangeIndex for Up and Down, and DrawIndex and
 * DrawOverlay during its GUI pass. mCommandHistoryIndex is the shared cursor that these methods
 * move or read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules
{
    public class ConsoleModuleHistory
    {
        private const string PLAYERPREFS_CONSOLEMODULE_LATESTCOMMAND = "ConsoleModule.LatestCommand";
        /// <summary>
        /// Maximum number of entries written by Save. If the key is unset, the value defaults to
        /// 10.
        /// </summary>
        public const string PLAYERPREFS_CONSOLEMODULE_COMMANDHISTORYLENGTH = "ConsoleModule.CommandHistoryLength";
        /// <summary>
        /// When its int value is greater than 0, re-running the entry under the cursor moves that
        /// entry to the end. If the key is unset, it defaults to off.
        /// </summary>
        public const string PLAYERPREFS_CONSOLEMODULE_REORDERHISTORY = "ConsoleModule.ReorderHistory";

        /// <summary>
        /// Seconds the overlay stays visible after the last navigation.
        /// </summary>
        private const int OVERLAY_LINGER_TIME = 1;

        private readonly List<string> mCommandHistory = new List<string>();

        private int mCommandHistoryIndex;
        private float mOverlayTime;
        private bool mShowOverlay;

        public ConsoleModuleHistory()
        {
            Restore();
        }

        /// <summary>
        /// Only the newest N entries go into the saved string, while the list in memory keeps
        /// everything. For example, with 12 entries and N 10, Skip(2) keeps the last 10.
        /// </summary>
        private void Save()
        {
            var maxCommandHistorylength = PlayerPrefs.GetInt(PLAYERPREFS_CONSOLEMODULE_COMMANDHISTORYLENGTH, 10);
            PlayerPrefs.SetString(PLAYERPREFS_CONSOLEMODULE_LATESTCOMMAND, string.Join(";", mCommandHistory.Skip(Mathf.Max(0, mCommandHistory.Count - maxCommandHistorylength)).ToArray()));
        }

        private void Restore()
        {
            // With nothing saved, splitting an empty string yields one empty entry. The list is
            // therefore never empty after construction, which lets OnExecute index into it without
            // a check.
            foreach (string command in PlayerPrefs.GetString(PLAYERPREFS_CONSOLEMODULE_LATESTCOMMAND, string.Empty).Split(';'))
            {
                mCommandHistory.Add(command);
            }
            // The cursor starts on the newest restored entry.
            mCommandHistoryIndex = Mathf.Max(mCommandHistory.Count - 1, 0);
        }

        /// <summary>
        /// A command that differs from the entry under the cursor is appended, the cursor moves to
        /// it, and the history is saved. If the command matches that entry, it is moved to the end
        /// only when reordering is on. For example, [a, b, c] with the cursor on a, after
        /// re-running a, becomes [b, c, a]; with reordering off, the list is unchanged.
        /// </summary>
        public void OnExecute(string message)
        {
            var reorderHistory = PlayerPrefs.GetInt(PLAYERPREFS_CONSOLEMODULE_REORDERHISTORY, 0) > 0;
            if (mCommandHistory[mCommandHistoryIndex] != message)
            {
                mCommandHistory.Add(message);
                mCommandHistoryIndex = mCommandHistory.Count - 1;
                Save();
            }
            else if (reorderHistory)
            {
                if (mCommandHistoryIndex != (mCommandHistory.Count - 1))
                {
                    mCommandHistory.RemoveAt(mCommandHistoryIndex);
                    mCommandHistory.Add(message);
                    mCommandHistoryIndex = mCommandHistory.Count - 1;
                    Save();
                }
            }
        }

        /// <summary>
        /// An empty list returns the input unchanged. With an empty input box, the entry under the
        /// cursor is returned without moving, so the first Up recalls it.
        /// </summary>
        public string ChangeIndex(int delta, string currentCommand)
        {
            if (mCommandHistory.Count == 0)
            {
                return currentCommand;
            }

            if (!string.IsNullOrEmpty(currentCommand))
            {
                // The cursor wraps in both directions. For example, with Count 3, index 2 + 1
                // gives 3 % 3 = 0, and index 0 - 1 goes to 2.
                int newIndex = mCommandHistoryIndex + delta;

                if (newIndex < 0)
                {
                    newIndex = mCommandHistory.Count - 1;
                }
                else
                {
                    newIndex %= mCommandHistory.Count;
                }

                mCommandHistoryIndex = Mathf.Clamp(newIndex, 0, mCommandHistory.Count - 1);
                ShowOverlay();
                return mCommandHistory[mCommandHistoryIndex];
            }

            ShowOverlay();
            return mCommandHistory[mCommandHistoryIndex];
        }

        private void ShowOverlay()
        {
            mShowOverlay = true;
            mOverlayTime = Time.time;
        }

        public void DrawIndex()
        {
            // Shows a 1-based position, such as "2/5" for index 1 of 5 entries.
            GUILayout.Label(string.Format("{0}/{1}", 1 + mCommandHistoryIndex, mCommandHistory.Count), GUILayout.ExpandWidth(false));
        }

        /// <summary>
        /// Draws every history entry in a box just above the input field for OVERLAY_LINGER_TIME
        /// seconds after the last ShowOverlay call.
        /// </summary>
        public void DrawOverlay(Rect commandInputPosition, string currentCommand)
        {
            if (!mShowOverlay)
            {
                return;
            }

            if (Time.time - mOverlayTime >= OVERLAY_LINGER_TIME)
            {
                mShowOverlay = false;
                return;
            }

            var previousColor = GUI.color;
            var alpha = 1.0f;

            // The fade starts 0.15 s before the overlay expires. Lerp clamps its factor, so alpha
            // stays 1 until then. For example, 0.925 s after ShowOverlay, (0.925 - 0.85) / 0.15 =
            // 0.5, so alpha is 0.5.
            var fadeMoment = mOverlayTime + OVERLAY_LINGER_TIME - 0.15f;
            if (fadeMoment > 0)
            {
                alpha = Mathf.Lerp(1.0f, 0.0f, (Time.time - fadeMoment) / 0.15f);
                GUI.color = new Color(previousColor.r, previousColor.g, previousColor.b, alpha);
            }

            // Width becomes the widest label plus 10, and height becomes 10 plus the sum of all
            // label heights.
            var rect = new Rect(0, 0, 10, 10);
            foreach (var command in mCommandHistory)
            {
                var size = GUI.skin.label.CalcSize(new GUIContent(command));
                rect.width = Mathf.Max(rect.width, size.x + 10);
                rect.height += size.y;
            }

            // The bottom edge of the box sits 2 pixels above the top of the input field.
            var backRect = new Rect(commandInputPosition.position.x, commandInputPosition.position.y - rect.height - 2.0f, rect.width, rect.height);
            GUI.Box(backRect, GUIContent.none);
            GUI.Box(backRect, GUIContent.none);
            GUI.Box(backRect, GUIContent.none);
            GUI.Box(backRect, GUIContent.none);

            var labelRect = new Rect(backRect.x + 5, backRect.y + 5, rect.width - 10, 0);
            for (var i = 0; i < mCommandHistory.Count; i++)
            {
                var content = new GUIContent(mCommandHistory[i]);
                var size = GUI.skin.label.CalcSize(content);
                labelRect.height = size.y;
                var preColor = GUI.color;
                // The cursor entry is drawn green only while the input box has text, the same
                // condition under which ChangeIndex moves the cursor.
                if (i == mCommandHistoryIndex && !string.IsNullOrEmpty(currentCommand))
                {
                    GUI.color = new Color(Color.green.r, Color.green.g, Color.green.b, alpha);
                }
                GUI.Label(labelRect, content);
                GUI.color = preColor;
                labelRect.y += size.y;
            }

            GUI.color = previousColor;
        }
    }
}
