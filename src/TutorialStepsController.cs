/*
 * Sits between TutorialController and TutorialStepsScenarios: most methods pass calls on, and a
 * few loop over step ids or find the scenario in progress. Scenarios are lists of step id strings,
 * and one counts as in progress when it contains the step returned by GetNextCompleteStep and its
 * last step is not complete. AutocompletePendingScenario first completes the pending scenario,
 * then shows whatever comes next.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialStepsController : MonoBehaviour
{
    [SerializeField]
    private TutorialStepsScenarios tutorialStepsScenarios;

    public void InitScenarios(string userName, List<string> tutorialsListFromServer)
    {
        tutorialStepsScenarios.InitScenarios(userName, tutorialsListFromServer);
    }

    public void ShowNextStepOfScenarioInProgress()
    {
        var lastStep = GetLastCompleteStepScenario();

        // Null means no next step, no scenario keys, or no unfinished scenario holding that step.
        if (lastStep == null)
        {
            TutorialController.Instance.DebugLogError("No scenario to show automatically");
            return;
        }

        tutorialStepsScenarios.ShowTutorialStepsIfAvailable(lastStep);
    }

    /// <summary>
    /// Completes every step id of every scenario one by one, through the same path used for single
    /// steps.
    /// </summary>
    public void MarkAllTutorialsAsCompleted()
    {
        var scenarios = tutorialStepsScenarios.GetAllTutorialKeys();

        foreach (var steps in scenarios)
        {
            foreach (var step in steps)
            {
                CompleteTutorialStepById(step);
            }
        }
    }

    public void ShowDebugSavedTutorials()
    {
        tutorialStepsScenarios.ShowAllSavedTutorials();
    }

    public void MarkLastTutorialAsCompleted(TutorialStepsScenarios.Scenario scenario)
    {
        foreach (var step in scenario.Steps)
        {
            // Step ids are rebuilt as scenario type plus step index, the same key-plus-index form
            // TutorialController builds.
            tutorialStepsScenarios.SetScenarioStepComplete(scenario.Type + step.Index);
        }
    }

    public void MarkAllScenariosAsCompletedByKey(string key)
    {
        var ids = tutorialStepsScenarios.GetAllStepsForScenarioId(key);

        foreach (var id in ids)
        {
            CompleteTutorialStepById(id);
        }
    }

    public void AutocompletePendingScenario()
    {
        // Autocompletion runs first so that the lookup for the scenario in progress sees the
        // updated state.
        tutorialStepsScenarios.AutocompletePendingScenario();
        ShowNextStepOfScenarioInProgress();
    }

    public void CompleteTutorialStepById(string id)
    {
        tutorialStepsScenarios.CompleteTutorialStepById(id);
    }

    public void ShowTutorialStepByKeyIfAvailable(string id)
    {
        tutorialStepsScenarios.ShowTutorialStepIfAvailable(id);
    }

    public List<string> GetLastCompleteStepScenario()
    {
        var nextStepOfScenario = tutorialStepsScenarios.GetNextCompleteStep();

        if (string.IsNullOrEmpty(nextStepOfScenario))
        {
            return null;
        }

        var availableScenario = default(List<string>);

        if (tutorialStepsScenarios.GetAllTutorialKeys() == null)
        {
            return null;
        }

        foreach (var scenario in tutorialStepsScenarios.GetAllTutorialKeys())
        {
            // Example: with next step "sms_3", a scenario holding "sms_1" to "sms_11" is returned
            // if "sms_11" is incomplete. An empty scenario never contains the step, so the
            // last-index read only runs on lists with at least one entry.
            if (scenario.Contains(nextStepOfScenario))
            {
                if (!tutorialStepsScenarios.IsTutorialStepComplete(scenario[scenario.Count - 1]))
                {
                    availableScenario = scenario;
                    break;
                }
            }
        }

        return availableScenario;
    }

    public string GetNextCompleteStep()
    {
        return tutorialStepsScenarios.GetNextCompleteStep();
    }

    public void ShowAvailableStepsForScenario(string scenarioId)
    {
        var steps = tutorialStepsScenarios.GetAllStepsForScenarioId(scenarioId);
        tutorialStepsScenarios.ShowTutorialStepsIfAvailable(steps);
    }

    public void RemovePendingIds()
    {
        tutorialStepsScenarios.RemovePendingIds();
    }
}
