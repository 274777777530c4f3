/*
 * Draws an on-screen multiplayer sync debugger. Callers report sync errors and client/server
 * entity lists through UpdateStatistics, which feeds a MultiplayerStatistics holding a live
 * Current snapshot and a queue of frozen ones. A non-empty error is added to Current, then Current
 * is queued and replaced, so every queued snapshot carries at least one error. OnGUI stacks one
 * red button per queued snapshot above the bottom-right corner and a label for Current, and a
 * clicked button opens a full-screen detail view that closes on click. Without
 * SetMultiplayerManager the active and host flags stay false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.Client.Multiplayer;
using static RENSAREN.Client.Multiplayer.SynchronizationValidator;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Utilities
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class MultiplayerDebugDisplay : MonoBehaviour
    {
        private int mLineCount;

        private MultiplayerStatistics mStatistics;
        private IMultiplayerManager mMultiplayerManager;
        private string mExtendedInfo = "";
        private Vector2 mScrollPosition = new Vector2(0, 0);

        /// <summary>
        /// The manager field is still null here, so Current starts inactive and not host; OnGUI
        /// updates the flags once a manager is set and its state differs.
        /// </summary>
        public MultiplayerDebugDisplay()
        {
            mStatistics = new MultiplayerStatistics(
                mMultiplayerManager != null && mMultiplayerManager.IsMultiplayerGame,
                mMultiplayerManager != null && mMultiplayerManager.IsHost);
        }

        /// <summary>
        /// Called by Unity.
        /// </summary>
        [UsedImplicitly]
        private void Start()
        {
            
        }

        /// <summary>
        /// Order matters: the error is added to Current first, then Current is frozen into the
        /// queue, so the snapshot keeps this error and the new Current starts with none.
        /// </summary>
        private void UpdateStatistics(bool multiplayerActive, bool isHost, string errorMessage, List<EntityInfo> clientEntities, List<EntityInfo> serverEntities)
        {
            mStatistics.UpdateStatistics(multiplayerActive, isHost, errorMessage, clientEntities, serverEntities);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                mStatistics.CreateSnapshot(multiplayerActive, isHost);                
            }
        }

        /// <summary>
        /// Reads active and host state from the manager, treating a missing manager as inactive and
        /// not host.
        /// </summary>
        public void UpdateStatistics(string errorMessage, List<EntityInfo> clientEntities, List<EntityInfo> serverEntities)
        { 
            UpdateStatistics(
                mMultiplayerManager != null && mMultiplayerManager.IsMultiplayerGame,
                mMultiplayerManager != null && mMultiplayerManager.IsHost,
                errorMessage, clientEntities, serverEntities);
        }

        public void SetMultiplayerManager(IMultiplayerManager multiplayerManager)
        {
            mMultiplayerManager = multiplayerManager;
        }

        [UsedImplicitly]
        private void OnGUI()
        {
            if (mMultiplayerManager != null)
            {
                // Refreshes the flags when the manager's state changed; the empty error adds
                // nothing and creates no snapshot, and the null lists keep the stored entities.
                if (mMultiplayerManager.IsMultiplayerGame != mStatistics.Current.MultiplayerActive ||
                    mMultiplayerManager.IsHost != mStatistics.Current.IsHost)
                {
                    UpdateStatistics("", null, null);    
                }   
            }
            // Nothing is drawn while multiplayer is inactive, unless frozen snapshots remain to
            // show.
            if (mStatistics.Current.MultiplayerActive || mStatistics.SnapShots.Count() != 0)
            {
                var errors = 0;
                var snapShots = 0;
                // Boxes are stacked bottom-up in queue order: errors is a running total of
                // 25-pixel rows and snapShots adds a 5-pixel gap per drawn box. With snapshots of
                // 2 and 1 errors, the first spans Screen.height-150 to -100 and the second -180 to
                // -155.
                foreach (var warning in mStatistics.SnapShots)
                {
                    if (warning.SyncErrors.Count > 0)
                    {
                        errors += warning.SyncErrors.Count;
                        using (new GUIBackgroundColor(Color.red))
                        {
                            var height = 25 * warning.SyncErrors.Count;
                            // Print starts each error with a newline, so the leading one is
                            // trimmed to avoid an empty first row.
                            if (GUI.Button(new Rect(Screen.width - 600, Screen.height - errors * 25 - snapShots * 5 - 100, 600, height), warning.Print().TrimStart(new[] { '\n' })))
                            {
                                // Clicking a snapshot opens its detail view; the out count sizes
                                // the scroll content.
                                mExtendedInfo = warning.ExtendedPrint(out mLineCount);
                            } 
                        }
                        snapShots++;
                    }
                }
                errors += mStatistics.Current.SyncErrors.Count;
                // Produces "host active", "client active" or "inactive", followed by Current's
                // errors one per line.
                var info = string.Format("Current\nMultiplayer: {0}active{1}", mStatistics.Current.MultiplayerActive ? mStatistics.Current.IsHost ? "host " : "client " : "in", mStatistics.Current.Print());
                using (new GUIBackgroundColor(mStatistics.SnapShots.Count() != 0 ? Color.red : Color.green))
                {
                    // Two extra rows hold the header lines, and the box sits above all snapshot
                    // boxes: with three snapshot rows in two boxes and no current errors it spans
                    // Screen.height-235 to -185. It is green only while the queue is empty.
                    var height = 25 * (mStatistics.Current.SyncErrors.Count + 2);
                    GUI.Label(new Rect(Screen.width - 600, Screen.height - (errors + 2) * 25 - snapShots * 5 - 100, 600, height), info, new GUIStyle(GUI.skin.button));
                }
                

                if (!string.IsNullOrEmpty(mExtendedInfo))
                {
                    // Content height is 15 pixels per counted line, so the count from
                    // ExtendedPrint must match the text.
                    mScrollPosition = GUI.BeginScrollView(new Rect(0, 65, Screen.width, Screen.height - 70), mScrollPosition, new Rect(0, 0, Screen.width, mLineCount * 15));
                    
                    // The whole detail text is one button; clicking it closes the view and resets
                    // scroll position and line count.
                    if (GUI.Button(new Rect(0, 0, Screen.width, mLineCount * 15), mExtendedInfo))
                    {
                        mExtendedInfo = "";
                        mScrollPosition = new Vector2(0, 0);
                        mLineCount = 0;
                    }
                    GUI.EndScrollView();
                }
            }   
        }

        /// <summary>
        /// One record of sync state: the flags, accumulated error messages and copies of the last
        /// client and server entity lists.
        /// </summary>
        class SnapShot
        {
            public bool MultiplayerActive { get; set; }
            public bool IsHost { get; set; }
            public readonly List<string> SyncErrors = new List<string>();

            private List<EntityInfo> mClientEntities = new List<EntityInfo>();
            private List<EntityInfo> mServerEntities = new List<EntityInfo>();

            public SnapShot(bool multiplayerActive, bool isHost)
            {
                MultiplayerActive = multiplayerActive;
                IsHost = isHost;
            }

            public string Print()
            {
                var builder = new StringBuilder();
                foreach (var error in SyncErrors)
                {
                    builder.Append(string.Format("\n{0}", error));
                }

                return builder.ToString();
            }

            /// <summary>
            /// Builds rich-text detail and counts every appended line in count for the scroll
            /// height. Entities are compared index by index; for 3 client and 2 server entities it
            /// adds a mismatch line and reports index 2 as "x != [missing]".
            /// </summary>
            public string ExtendedPrint(out int count)
            {
                var builder = new StringBuilder();
                count = 0;
                builder.AppendLine(string.Format("Multiplayer: {0}active", MultiplayerActive ? IsHost ? "host " : "client " : "in"));
                count++;
                if (SyncErrors.Count != 0)
                {
                    builder.AppendLine("Errors:");
                    count++;
                    foreach (var error in SyncErrors)
                    {
                        builder.AppendLine(string.Format("<color=red>{0}</color>", error));
                        count++;
                    }
                }
                builder.AppendLine("Detail Info:");
                count++;
               
                if (mClientEntities.Count != mServerEntities.Count)
                {
                    builder.AppendLine(string.Format("<color=red>List mismatch: {0} / {1}</color>", mClientEntities.Count, mServerEntities.Count));
                    count++;
                }
                for (var i = 0; i < Mathf.Max(mClientEntities.Count, mServerEntities.Count); i++)
                {
                    // Indices past a list's end become null, which compares unequal to a present
                    // entry.
                    EntityInfo? client = i < mClientEntities.Count ? mClientEntities[i] : default(EntityInfo?);
                    EntityInfo? server = i < mServerEntities.Count ? mServerEntities[i] : default(EntityInfo?);

                    if (client != server)
                    {
                        builder.AppendLine(string.Format("<color=red>[{0}]: {1} != {2}</color>", i, client?.ToString() ?? "[missing]", server?.ToString() ?? "[missing]"));
                        count++;
                    }
                    else
                    {
                        builder.AppendLine(string.Format("[{0}]: {1} == {2}", i, client, server));
                        count++;
                    }
                    
                }

                // Strips trailing '\n' characters left by the final AppendLine.
                return builder.ToString().TrimEnd(new[] { '\n' });
            }

            /// <summary>
            /// A null argument keeps the previous list; a non-null one is copied, so later changes
            /// by the caller don't reach the snapshot.
            /// </summary>
            public void SetEntities(List<EntityInfo> clientEntities, List<EntityInfo> serverEntities)
            {
                if (clientEntities != null)
                {
                    mClientEntities = new List<EntityInfo>(clientEntities);    
                }
                if (serverEntities != null)
                {
                    mServerEntities = new List<EntityInfo>(serverEntities);    
                }
                
            } 
        }

        /// <summary>
        /// Holds the live Current snapshot and a first-in, first-out queue of frozen snapshots.
        /// </summary>
        class MultiplayerStatistics
        {
            private const int MAX_SNAPSHOTS = 10;

            public SnapShot Current { get; private set; }
            public IEnumerable<SnapShot> SnapShots
            {
                get { return mSnapShots; }
            }

            private readonly Queue<SnapShot> mSnapShots = new Queue<SnapShot>();

            public MultiplayerStatistics(bool multiplayerActive, bool isHost)
            {
                Current = new SnapShot(multiplayerActive, isHost);
            }

            /// <summary>
            /// Trimming happens here, one snapshot per call and only above ten, before
            /// CreateSnapshot enqueues; with ten queued, an error report grows the queue to eleven,
            /// and each later report keeps it there.
            /// </summary>
            public void UpdateStatistics(bool multiplayerActive, bool isHost, string errorMessage, List<EntityInfo> clientEntities, List<EntityInfo> serverEntities)
            {
                Current.MultiplayerActive = multiplayerActive;
                Current.IsHost = isHost;
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    Current.SyncErrors.Add(errorMessage);
                }
                Current.SetEntities(clientEntities, serverEntities);
               
                if (mSnapShots.Count > MAX_SNAPSHOTS)
                {
                    mSnapShots.Dequeue();
                }
            }

            /// <summary>
            /// Freezes Current into the queue and starts an empty Current with the given flags; the
            /// queue is not trimmed here.
            /// </summary>
            public void CreateSnapshot(bool multiplayerActive, bool isHost)
            {
                // remember the current
                var currentSnapshot = Current;

                // reinitialize current warnings
                Current = new SnapShot(multiplayerActive, isHost);

                // write the old out
                mSnapShots.Enqueue(currentSnapshot);
            }
        }
    }
}
