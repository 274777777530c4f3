/*
 * Base for immediate-mode GUI debug modules that list a fixed set of string parameters for one
 * command type and run that command with the clicked parameter. The subclass supplies the
 * parameters once, at construction, and they are sorted. Each frame the list is filtered by a
 * case-insensitive substring search box and drawn as buttons inside a scroll view. A click sends
 * the command type name, a space and the parameter to the console, then calls the OnExecuted hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.CommandProcessing;
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules
{
    public abstract class AListOfCommandParametersDebugMenu<TCommand> : IDebugMenuModule where TCommand : ICommand
    {
        protected readonly ConsoleModule ConsoleWindow;

        protected AListOfCommandParametersDebugMenu(ConsoleModule consoleWindow)
        {
            ConsoleWindow = consoleWindow;
            // GetAvailableParameters is a virtual call made from the base constructor, so fields
            // that a subclass assigns in its own constructor body are not yet set when it runs.
            mAvailableParameters = GetAvailableParameters();
            mAvailableParameters.Sort();
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            LabelGui();

            mSearchString = GUILayout.TextField(mSearchString);
            
            using (var scrollView = new GUILayout.ScrollViewScope(mScrollPosition))
            {
                mScrollPosition = scrollView.scrollPosition;

                var lowerSearchString = mSearchString.ToLower();
                // Example: the search "gold" matches "GoldChest" and "BigGOLD"; an empty search
                // matches every entry.
                var filteredList = mAvailableParameters.Where(item => item.ToLower().Contains(lowerSearchString));

                foreach (var availableParameter in filteredList)
                {
                    if (GUILayout.Button(availableParameter))
                    {
                        // With TCommand GiveLootCommand and parameter X, this yields
                        // "GiveLootCommand X".
                        var command = $"{typeof(TCommand).Name} {availableParameter}";
                        ConsoleWindow.Execute(command);
                        OnExecuted(command);
                    }
                }
            }
        }

        public virtual void OnOpen()
        {
        }

        protected abstract List<string> GetAvailableParameters();
        
        protected virtual void LabelGui() {}

        protected virtual void OnExecuted(string command) { }

        private string mSearchString = string.Empty;
        private readonly List<string> mAvailableParameters;
        private Vector2 mScrollPosition = new Vector2();
    }
}
