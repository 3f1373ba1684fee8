/*
 * Runs a perception stat check against the case's character sheet and marks the object revealed on
 * success. Each failure changes the modifier used by the next check.
 */
using System;
using UnityEngine;

public class ObjectRevealController : MonoBehaviour
{
    public CaseSceneController caseSceneController;

    public float PerceptionModifier;
    public float PerceptionIncreaseModifier;

    /// <summary>
    /// Setting true calls HighlightObject each time, even when the object is already revealed;
    /// setting false only clears the flag.
    /// </summary>
    public bool IsRevealed { get { return isRevealed; } set 
                                                            {
                                                                isRevealed = value;
                                                                if (isRevealed)
                                                                    HighlightObject();
                                                            } 
    }

    StatCheckRuleEntity sCheckRuleEntity;

    private bool isRevealed;

    /// <summary>
    /// Start builds the check entity, so PerceptionCheck needs Start to have run.
    /// </summary>
    private void Start()
    {
        sCheckRuleEntity = new StatCheckRuleEntity();
        sCheckRuleEntity.stat = "PERC";
        sCheckRuleEntity.modifier = PerceptionModifier;
    }

    public void PerceptionCheck()
    {
        bool bResult = caseSceneController.cSheet.CheckStatRuleModifier(sCheckRuleEntity);
        if (bResult == true)
        {
            IsRevealed = true;
            return;
        }

        Debug.Log("Failed");
        // A failure adds PerceptionIncreaseModifier to the stored modifier: 2 and 1.5 give 3.5 for
        // the next check.
        PerceptionModifier = PerceptionModifier + PerceptionIncreaseModifier;
        sCheckRuleEntity.modifier = PerceptionModifier;
    }

    void HighlightObject()
    {
        Debug.Log("Object highlighted");
    }
}
