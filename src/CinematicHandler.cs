/*
 * Switches off the main keystroke helper while this object is active and switches it back on when
 * it is disabled. At tutorial step 3, CheckTutorial locks "case_brief" and moves to step 4, and
 * CheckEscape ends the animation only after step 3.
 */
using ELVAVAN;
using Pixelplacement.TweenSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CinematicHandler : MonoBehaviour
{
    public ButtonKeystrokeHelper kHelperMain;
    public TutorialController tController;
    public CaseFilesController caseController;

    private void OnEnable()
    {
        kHelperMain.enabled = false;
    }

    private void OnDisable()
    {
        kHelperMain.enabled = true;
    }

    public void CheckTutorial()
    {
        if(tController.CurrentTutorialStep == 3)
        {
            caseController.LockFile("case_brief");
            tController.Step4();
        }
    }

    public void CheckEscape()
    {
        if(tController.CurrentTutorialStep > 3)
            GetComponent<AnimController>().AnimEnd();
    }
}
