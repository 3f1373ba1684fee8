/*
 * Runs the first-launch setup steps. Start calls DirectoryExists with its flag set for the config,
 * user data and taken-cases folders and for three language subfolders. The UI buttons call
 * NextStep and PrevStep to move a step counter, and SetStepNav shows or enables the navigation
 * buttons for that step. SetArchetype and SetContactChoice store the chosen stats and contact
 * group in public fields.
 */
using UnityEngine;
using ELVAVAN;
using UnityEngine.UI;
using System.IO;

public class UIInstallController : MonoBehaviourWait
{
    private int step;
    /// <summary>
    /// The highest step reached so far, used to decide whether Next may be pressed.
    /// </summary>
    private int maxStep;

    public MainController mController;

    public InputField CharacternameText;

    public Button PrevButton;
    public Button NextButton;

    void Start()
    {
        IOHelper.DirectoryExists(Globals.appConfigPath, true);
        IOHelper.DirectoryExists(Globals.appUserDataPath, true);
        IOHelper.DirectoryExists(Globals.takenCasesDirectory, true);
        IOHelper.DirectoryExists(Path.Combine(Globals.takenCasesDirectory, "en"), true);
        IOHelper.DirectoryExists(Path.Combine(Globals.takenCasesDirectory, "ch"), true);
        IOHelper.DirectoryExists(Path.Combine(Globals.takenCasesDirectory, "tr"), true);
        step = 0;
    }

    public void NextStep()
    {
        step++;
        SetStepNav(step);
    }

    public void PrevStep()
    {
        step--;
        SetStepNav(step);
    }

	public float perception;
	public float intelligence;
	public float vigor;
	public float charisma;
	public int elites;
	public int bureaucrats;
	public int underworld;
	public int academics;

    /// <summary>
    /// Each archetype raises one stat to 5 and sets the other three to 4. An unknown string leaves
    /// all four values unchanged.
    /// </summary>
    public void SetArchetype(string s)
    {
        if (s == "detective")
        {
            perception = 5;
            intelligence = 4;
            charisma = 4;
            vigor = 4;
        }
        else if (s == "analyst")
        {
            perception = 4;
            intelligence = 5;
            charisma = 4;
            vigor = 4;
        }
        else if (s == "orator")
        {
            perception = 4;
            intelligence = 4;
            charisma = 5;
            vigor = 4;
        }
        else if (s == "outlaster")
        {
            perception = 4;
            intelligence = 4;
            charisma = 4;
            vigor = 5;
        }

    }

    /// <summary>
    /// Sets exactly one contact group to 1 and the rest to 0. Values outside 0 to 3 keep the
    /// previous choice.
    /// </summary>
    public void SetContactChoice(int i)
    {
        switch (i)
        {
            case 0:
                elites = 1;
                bureaucrats = 0;
                academics = 0;
                underworld = 0;
                break;
            case 1:
                elites = 0;
                bureaucrats = 1;
                academics = 0;
                underworld = 0;
                break;
            case 2:
                elites = 0;
                bureaucrats = 0;
                academics = 1;
                underworld = 0;
                break;
            case 3:
                elites = 0;
                bureaucrats = 0;
                academics = 0;
                underworld = 1;
                break;
            default:
                break;
        }
    }

    public void SetStepNav(int step)
    {
        // For example, after reaching step 3 and going back to step 1, maxStep stays 3.
        maxStep = maxStep < step ? step : maxStep;
        // Step 0 has nothing before it, and step 4 is final, so neither offers Prev.
        if (step == 0 || step == 4)
        {
            PrevButton.gameObject.SetActive(false);
        }
        else
        {
            PrevButton.gameObject.SetActive(true);
        }

        if (step == 4)
        {
            NextButton.gameObject.SetActive(false);
        }
        else
        {
            NextButton.gameObject.SetActive(true);
            // Next is usable only on steps that were already passed. On the furthest step reached
            // it stays disabled here, and nothing in this class enables it.
            if (step < maxStep)
            {
                NextButton.interactable = true;
            }
            else
            {
                NextButton.interactable = false;
            }
        }
    }
}
