/*
 * Counts distinct stat icons hovered during tutorial step 18, using a static list so all icons
 * share one count. Each new statName updates the assistant's countdown message, and the fourth
 * distinct name schedules tController.Step20() after a delay of 5 through Wait.
 */
using ELVAVAN;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerEnterCounter : MonoBehaviourWait, IPointerEnterHandler
{
    public TutorialController tController;
    public static List<string> statsRead;
    public string statName;


    public void Start()
    {
        // The list is static and created only when null, so it outlives instances and keeps
        // earlier entries.
        if (statsRead == null)
        {
            statsRead = new List<string>();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Contains skips names already counted, so hovering the same icon twice does not advance
        // the count, and icons sharing a statName count once.
        if (tController.CurrentTutorialStep == 18 && !statsRead.Contains(statName))
        {
            statsRead.Add(statName);

            if (statsRead.Count == 1)
            {
                OSAssistantUIController.Generate("Learn Your Stats", "You can hover your mouse over stat icons for more detailed information. Check other 3 to proceed to the next step");
            }
            else if (statsRead.Count == 2)
            {
                OSAssistantUIController.Generate("Learn Your Stats", "You can hover your mouse over stat icons for more detailed information. Check other 2 to proceed to the next step");
            }
            else if (statsRead.Count == 3)
            {
                OSAssistantUIController.Generate("Learn Your Stats", "You can hover your mouse over stat icons for more detailed information. Check other 1 to proceed to the next step");
            }
            else if (statsRead.Count == 4)
            {
                OSAssistantUIController.Generate("Learn Your Stats", "Great. Lets move on to next step");
                Wait(5, () =>
                    {
                        tController.Step20();
                    });
            }
        }
    }
}
