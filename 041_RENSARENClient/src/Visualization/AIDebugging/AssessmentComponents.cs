/*
 * Unity MonoBehaviours for the AI turn debugging UI. They provide an agent info panel for one turn
 * result, a field info panel listing weighted assessment values, and chosen and selected markers
 * on assessment fields. They also provide small widgets: info text rows, buttons, toggles, patrol
 * point lines, last-known-position panels and a turn switch label. The two panels do not build
 * rows themselves. They call the static AddInfoText and AddInfoButton helpers of
 * AIAgentTurnDebugVisualization with their own transform as parent, and the field markers come
 * from the same class. The widget Set methods write straight through their public references
 * without null checks, so those references must be assigned first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Debugger;
using UnityEngine;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

namespace RENSAREN.Client.Visualization.AIDebugging
{
    /// <summary>
    /// Sits on an assessment field's visual and owns at most one chosen marker and one selected
    /// marker as child objects. Each marker is created on demand and destroyed when switched off.
    /// </summary>
    [IgnoreForCoverage]
    public class AssessmentFieldDebugComponent : MonoBehaviour
    {
        public AITurnDebuggingComponent AITurnDebuggingComponent { get; set; }

        public ActivityAssessmentField ActivityAssessmentField { get; set; }

        /// <summary>
        /// Each holds a marker instance, or null when it is not shown. The null checks in SetChosen
        /// and SetSelected keep repeated true calls from creating duplicate markers.
        /// </summary>
        private GameObject mChosenMarker;
        private GameObject mSelectedMarker;

        public void SetChosen(bool chosen)
        {
            if (chosen == false)
            {
                if (mChosenMarker != null)
                {
                    Destroy(mChosenMarker.gameObject);
                }
                return;
            }

            if (mChosenMarker == null)
            {
                mChosenMarker = AIAgentTurnDebugVisualization.InstantiateChosenPrefab();
                // Passing false for worldPositionStays keeps the prefab's local offset relative to
                // this field rather than its world position.
                mChosenMarker.transform.SetParent(transform, false);
            }
        }

        public void SetSelected(bool selected)
        {
            if (selected == false)
            {
                if (mSelectedMarker != null)
                {
                    Destroy(mSelectedMarker.gameObject);
                }
                return;
            }

            if (mSelectedMarker == null)
            {
                mSelectedMarker = AIAgentTurnDebugVisualization.InstantiateSelectedPrefab();
                // Uses the same parenting as the chosen marker, so both markers line up under the
                // field.
                mSelectedMarker.transform.SetParent(transform, false);
            }
        }
    }

    /// <summary>
    /// Fills the agent info panel for one turn. fallbackActive chooses whether the default or the
    /// fallback assessment result is shown, and toggleFallbackAction is handed to the buttons that
    /// flip that choice.
    /// </summary>
    [IgnoreForCoverage]
    public class AssessmentInfoPanelComponent : MonoBehaviour
    {
        /// <summary>
        /// Fills info panel with logic debug information
        /// </summary>
        public void Set(IAITurnResult aiTurnResult, bool fallbackActive, System.Action toggleFallbackAction)
        {
            // Both branches read through AIPlanExecutorResult.ImplementationResult. The fallback
            // branch additionally goes through AIFallbackResult.
            var result = fallbackActive
                ? aiTurnResult.AIPlanExecutorResult.ImplementationResult.AIFallbackResult
                      .ActivityAssessmentResult
                : aiTurnResult.AIPlanExecutorResult.ImplementationResult.ActivityAssessmentResult;

            var agent = aiTurnResult.AgentDataResult;
            var currentGoal = aiTurnResult.AIPlanExecutorResult.PlanningResult.CurrentGoal;

            // The entity row is a button, and clicking it tries to select this entity in any open
            // entity debugger window.
            AIAgentTurnDebugVisualization.AddInfoButton(transform, "Entity", agent.Agent.Entity.ToString(),
                                                        () => OnEntitySelected(agent.Agent.Entity));

            AIAgentTurnDebugVisualization.AddInfoText(transform, "Role", agent.Role.DebugName);

            // FirstOrDefault yields null when the agent has no standard action point state value,
            // and the AP row is then left out.
            var apState = agent.StateValues.FirstOrDefault(
                a => a.AIAgentStateValueDefinition == Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic.AIAgentStateValueDefinitions.StandardActionPoints);
            if (apState != null)
            {
                AIAgentTurnDebugVisualization.AddInfoText(transform, "AP", apState.Value.ToString());
            }

            //Take the squad from the agent (information is not part of the agent data result)
            var squad = agent.Agent.AISquad;
            if (squad != null)
            {
                AIAgentTurnDebugVisualization.AddInfoText(transform, "Squad", squad.SquadID);

                // This shows the runtime class name of the squad's current command, not its
                // contents.
                AIAgentTurnDebugVisualization.AddInfoText(transform, "Command", squad.CurrentCommand.GetType().Name);
            }

            // A missing goal still produces a Goal row, with a placeholder text.
            var goal = currentGoal != null ? currentGoal.Name : "[NO GOAL]";
            AIAgentTurnDebugVisualization.AddInfoText(transform, "Goal", goal);

            //if result is null, we failed early (no actions available to select or no assessment result available or minor inconsistency)
            if (result != null)
            {
                //no assessment failed - this is the best result we can hope for
                //(if no change of random assessment values is present, this case should be beaten rather by repetition of the execution phase, due to failed realization in the target scene) 
                if (result.Successful)
                {
                    AIAgentTurnDebugVisualization.AddInfoText(transform, "Action", result.AgentAction.Name);

                    // Strips the common suffix from the adapter class name, so a type named
                    // CoverActivityAssessmentAdapter is listed as Cover.
                    AIAgentTurnDebugVisualization.AddInfoText(transform, "Assessment Adapter", result.AgentAction.Definition.AssessmentAdapter.GetType().Name.Replace("ActivityAssessmentAdapter", ""));

                    //String to verify if the activity assessment adapter block is correct
                    AIAgentTurnDebugVisualization.AddInfoText(transform, "Asssessment Source", result.AgentAction.Definition.AssessmentAdapter.DebugHint);

                    // This adds a button only while the fallback view is shown; see
                    // DisplayBackToDefaultButton.
                    DisplayBackToDefaultButton(aiTurnResult, fallbackActive, toggleFallbackAction);
                }
                else
                {
                    //at least one part of the result is present, print what shall be displayed and denote the error for all remaining info lines
                    if (result.AgentAction != null)
                    {
                        AIAgentTurnDebugVisualization.AddInfoText(transform, "Action", result.AgentAction.Name);

                        AIAgentTurnDebugVisualization.AddInfoText(transform, "Assessment Adapter", result.AgentAction.Definition.AssessmentAdapter.GetType().Name.Replace("ActivityAssessmentAdapter", ""));

                        //String to verify if the activity assessment adapter block is correct
                        AIAgentTurnDebugVisualization.AddInfoText(transform, "Asssessment Source", result.AgentAction.Definition.AssessmentAdapter.DebugHint);

                        // This failure branch keeps the action rows and adds both the error and a
                        // summary of the fallback outcome.
                        AIAgentTurnDebugVisualization.AddInfoText(transform, "Error", result.ErrorString);

                        var fallBackResult = aiTurnResult.AIPlanExecutorResult.ImplementationResult.AIFallbackResult;
                        // If there is no fallback assessment the row reads Not Assessed; otherwise
                        // its Successful flag picks Succeeded or Failed.
                        AIAgentTurnDebugVisualization.AddInfoText(transform, "Fallback", fallBackResult.ActivityAssessmentResult != null ? (fallBackResult.ActivityAssessmentResult.Successful ? "Succeeded" : "Failed") : "Not Assessed");

                        if (fallBackResult.FallbackAttempted)
                        {
                            // The caption names the view the button switches to, so while the
                            // fallback is shown it reads Show Default.
                            AIAgentTurnDebugVisualization.AddInfoButton(transform, "", fallbackActive ? "Show Default" : "Show Fallback", toggleFallbackAction);
                        }
                    }
                    else
                    {
                        // The error row plus two placeholder rows makes three rows, the same count
                        // as the Action, Assessment Adapter and Source rows of the successful
                        // branch.
                        AIAgentTurnDebugVisualization.AddInfoText(transform, "Error", result.ErrorString);

                        AIAgentTurnDebugVisualization.AddInfoText(transform, "-----", "-----");
                        AIAgentTurnDebugVisualization.AddInfoText(transform, "-----", "-----");

                        DisplayBackToDefaultButton(aiTurnResult, fallbackActive, toggleFallbackAction);
                    }
                }
            }
            else
            {
                // Without any result there is no error text either, so the row shows [N/A],
                // followed by the same two placeholder rows.
                AIAgentTurnDebugVisualization.AddInfoText(transform, "Error", "[N/A]");
                AIAgentTurnDebugVisualization.AddInfoText(transform, "-----", "-----");
                AIAgentTurnDebugVisualization.AddInfoText(transform, "-----", "-----");

                DisplayBackToDefaultButton(aiTurnResult, fallbackActive, toggleFallbackAction);
            }
        }

        /// <summary>
        /// Show the button to switch back from showing the Fallback-AI to the Default-AI, if the turn result includes a Fallback
        /// </summary>
        private void DisplayBackToDefaultButton(IAITurnResult aiTurnResult, bool fallbackActive, System.Action toggleFallbackAction)
        {
            // Both conditions must hold. In the default view, or when no fallback was attempted,
            // no button is added.
            if (fallbackActive && aiTurnResult.AIPlanExecutorResult.ImplementationResult.AIFallbackResult.FallbackAttempted)
            {
                AIAgentTurnDebugVisualization.AddInfoButton(transform, "", "Show Default", toggleFallbackAction);
            }
        }

        /// <summary>
        /// Functionality to jump into the RuleSet Debugger and select and gizmo-highlight the selected agent entity, if available
        /// </summary>
        private void OnEntitySelected(Entity entity)
        {
            // The assembly-qualified lookup returns null when the UnityEditor assembly is not
            // loaded, as in player builds, and the method then does nothing.
            var debugWindowType = Type.GetType("UnityEditor.EditorWindow, UnityEditor, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
            if (debugWindowType==null)
            {
                return;
            }

            // FindObjectsOfTypeAll returns every loaded editor window, not only the focused one.
            // Only windows implementing IEntitySystemDebugger are kept, and ToArray collects them
            // before the lambda given to Apply calls SelectEntity.
            Resources.FindObjectsOfTypeAll(debugWindowType)
                .OfType<IEntitySystemDebugger>()
                .ToArray()
                .Apply(a => a.SelectEntity(entity));
        }
    }

    /// <summary>
    /// Lists every assessment value of one field and marks which assessments belong to the
    /// currently active set.
    /// </summary>
    [IgnoreForCoverage]
    public class FieldInfoPanelComponent : MonoBehaviour
    {
        /// <summary>
        /// Fills info panel with field debug information
        /// </summary>
        public void Set(ActivityAssessmentField activityAssessmentField, List<IActivityAssessment> activeAssessments)
        {
            // Clears the rows of a previously shown field. Unity's Destroy takes effect at the end
            // of the frame, so old and new children coexist until then.
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }

            AIAgentTurnDebugVisualization.AddInfoText(transform, "Position", activityAssessmentField.TargetPosition.ToString());

            var targetEntity = activityAssessmentField.TargetEntity;
            AIAgentTurnDebugVisualization.AddInfoText(transform, "Target Entity", targetEntity != null ? targetEntity.ToString() : "No Target Entity");

            AIAgentTurnDebugVisualization.AddInfoText(transform, "Chosen", activityAssessmentField.Chosen.ToString());

            AIAgentTurnDebugVisualization.AddInfoText(transform, "DryRun attempted", activityAssessmentField.DryRunAttempted.ToString());
            AIAgentTurnDebugVisualization.AddInfoText(transform, "DryRun succeeded", activityAssessmentField.DryRunSuccessful.ToString());

            // InvariantCulture keeps a dot as the decimal separator regardless of the system
            // locale.
            AIAgentTurnDebugVisualization.AddInfoText(transform, "Total Weight", activityAssessmentField.TotalWeight.ToString(CultureInfo.InvariantCulture));

            // Unlike TotalWeight, this sums only the weighted values of active assessments. With
            // values A=2 and B=3 and only A active, the row shows 2.
            var totalWeight = activityAssessmentField.AssessmentValues.Where(a => activeAssessments.Contains(a.Key)).Sum(b => b.Value.WeightedValue);

            AIAgentTurnDebugVisualization.AddInfoText(transform, "Total Selected Weight", totalWeight.ToString(CultureInfo.InvariantCulture));

            AIAgentTurnDebugVisualization.AddInfoText(transform, "-", "-");

            // Every assessment of the field gets a row, whether active or not.
            foreach (var pair in activityAssessmentField.AssessmentValues)
            {
                var assessment = pair.Key;
                var result = pair.Value;

                // Removes both words anywhere in the type name, so RangeActivityAssessment becomes
                // Range.
                var name = assessment.GetType().Name.Replace("Activity", "").Replace("Assessment", "");
                var weightedValue = result.WeightedValue.ToString(CultureInfo.InvariantCulture);

                var selected = activeAssessments.Contains(assessment);
                // The fourth argument flags rows whose assessment is in the active set.
                AIAgentTurnDebugVisualization.AddInfoText(transform, name, weightedValue, selected);
            }
        }
    }

    /// <summary>
    /// A row with a label, a content text and a button that runs the given action.
    /// </summary>
    [IgnoreForCoverage]
    public class InfoButtonComponent : MonoBehaviour
    {
        public Button Button;
        public Text Label;
        public Text Text;

        public void Set(string label, string content, System.Action action)
        {
            Label.text = label;
            Text.text = content;

            // The lambda invokes action only at click time, so a null action fails only when the
            // button is clicked.
            Button.onClick.AddListener(() => action.Invoke());
        }
    }

    /// <summary>
    /// A labelled toggle whose displayed state can be driven each frame by a callback.
    /// </summary>
    [IgnoreForCoverage]
    public class InfoToggleComponent : MonoBehaviour
    {
        public Text Label;
        /// <summary>
        /// Receives the toggle's current state every frame and returns the state to display.
        /// </summary>
        private Func<bool, bool> mUpdateValue;
        public Toggle Toggle;

        public void Set(string label, System.Action<bool> action, Func<bool, bool> update)
        {
            mUpdateValue = update;

            Label.text = label;
            Toggle.onValueChanged.AddListener(b => action.Invoke(b));
        }

        /// <summary>
        /// Runs each frame once Set has supplied an update callback.
        /// </summary>
        void Update()
        {
            if (mUpdateValue != null)
            {
                // Writing isOn raises onValueChanged when the value differs. A state change coming
                // from mUpdateValue therefore also runs the action passed to Set.
                Toggle.isOn = mUpdateValue(Toggle.isOn);
            }
        }

        /// <summary>
        /// An inactive toggle greys its label and blocks clicks, while Update keeps overwriting
        /// isOn.
        /// </summary>
        public void SetActive(bool active)
        {
            Label.color = active ? Color.white : Color.gray;
            Toggle.interactable = active;
        }
    }

    /// <summary>
    /// Marks a patrol point, with an active highlight and a line to another point.
    /// </summary>
    [IgnoreForCoverage]
    public class PatrolPointMarkerComponent : MonoBehaviour
    {
        public Transform ActiveMarker;
        public LineRenderer LineRenderer;

        public void SetMarkerActive(bool active)
        {
            ActiveMarker.gameObject.SetActive(active);
        }

        public void SetConnectingLine(Vector3 source, Vector3 target)
        {
            // Enables the renderer and writes positions 0 and 1, so the line renderer must hold
            // two points. Nothing in this class disables it again.
            LineRenderer.enabled = true;
            LineRenderer.SetPosition(0, source);
            LineRenderer.SetPosition(1, target);
        }
    }

    [IgnoreForCoverage]
    public class InfoTextComponent : MonoBehaviour
    {
        public Text Content;
        public Text Label;

        public void Set(string label, string content)
        {
            Label.text = label;
            Content.text = content;
        }
    }

    /// <summary>
    /// Shows one last-known-position point of interest, tinting the panel by the kind of position.
    /// </summary>
    [IgnoreForCoverage]
    public class LastKnownPositionPanelComponent : MonoBehaviour
    {
        public Color InvisibleColor;

        public Image InfoPanelImage;
        public Text InfoText;

        public Text InfoLabel;
        public Color PrivateVisibleColor;
        public Color VisibleColor;

        public void Set(PointOfInterest lkpPoI, int roundCount, bool privateVisible = false)
        {
            // The first line holds the reference entity and the second the last update timestamp
            // and the age, e.g. 4/2 for an update at 4 with age 2.
            InfoText.text = string.Format("{0}\n{1}/{2}", lkpPoI.ReferenceEntity, lkpPoI.LastUpdatedTimestamp,
                                          lkpPoI.GetAge(roundCount));

            var lkpData = lkpPoI.GetData<LastKnownPositionData>();
            // Visible entries pick their label and colour from privateVisible. Every other type
            // shows its enum name on InvisibleColor.
            if (lkpData.Type == LastKnownPositionType.Visible)
            {
                if (privateVisible == false)
                {
                    InfoPanelImage.color = this.PrivateVisibleColor;
                    InfoLabel.text = "Visible";
                }
                else
                {
                    InfoLabel.text = "Private Visible";
                    InfoPanelImage.color = VisibleColor;
                }
            }
            else
            {
                InfoLabel.text = string.Format("{0}", lkpData.Type.ToString());
                InfoPanelImage.color = InvisibleColor;
            }
        }
    }

    /// <summary>
    /// Only sets the caption. The next and previous buttons are exposed for other code to wire up.
    /// </summary>
    [IgnoreForCoverage]
    public class TurnResultSwitchComponent : MonoBehaviour
    {
        public Text Label;
        public Button NextButton;
        public Button PreviousButton;

        public void Set(string label)
        {
            Label.text = label;
        }
    }
}
