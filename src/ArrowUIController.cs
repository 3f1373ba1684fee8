/*
 * Sets the text of a tutorial arrow hint each time its object is enabled, picking the message by
 * the tutorial controller's current step. At step 14 the message names the network marked in a
 * character sheet loaded from local data. At that step the arrow turns itself off instead when its
 * parent is a Step1 or Highlighter object.
 */
using UnityEngine;
using TMPro;

public class ArrowUIController : MonoBehaviour
{
    public TMP_Text ArrowText;

    public TutorialController tController;

    /// <summary>
    /// Created and filled from local data on the first enable only, then reused on later enables
    /// without being reloaded.
    /// </summary>
    private CharacterSheet cSheet;

    private void OnEnable()
    {
        if(cSheet == null)
        {
          cSheet = new CharacterSheet();
          cSheet.FillFromLocal();   
        }
        // Only steps 0, 6, 12, 14, 30, 31, 32, 33 and 43 set text; on any other step the arrow
        // keeps whatever text it already had.
        if (tController.CurrentTutorialStep == 0)
        {
            ArrowText.text = "Hey, you have an unread mail!";
        }
        else if (tController.CurrentTutorialStep == 6)
        {
            ArrowText.text = "It would be wise to call your client first.";
        }
        else if (tController.CurrentTutorialStep == 12)
        {
            ArrowText.text = "From your responses, AttorneyOS can understand that you want to reach someone from your networks.";
        }
        else if (tController.CurrentTutorialStep == 14)
        {
                // The parent's name decides between showing the message and deactivating this
                // object, so one component can serve arrows under different parents.
                if(!transform.parent.name.Contains("Step1") && !transform.parent.name.Contains("Highlighter"))
                {
                string StepText = string.Empty;
                // The first network whose value is exactly 1 wins, checked in the order academic,
                // bureaucrat, underworld, elite; if none is 1 the text is just the prefix with
                // nothing after it.
                if(cSheet.Academics == 1)
                    {
                    StepText+= "Academic Network, Elise";
                    }
                else if(cSheet.Bureaucrats == 1)
                    {
                    StepText+= "Bureaucrat Network, Fred";
                    }
                else if(cSheet.Underworld == 1)
                    {
                    StepText+= "Underworld Network, Lars";
                    }
                else if(cSheet.Elites == 1)
                    {
                    StepText+= "Elite Network, Juliette";
                    }
                ArrowText.text = "An e-mail from " +StepText;
                }
               else{
               gameObject.SetActive(false);
                }
        }
        else if (tController.CurrentTutorialStep == 30)
        {
            ArrowText.text = "Each argument disk has its description written in its label. \n(Right-click for next step)";
        }
        else if (tController.CurrentTutorialStep == 31)
        {
            ArrowText.text = "And this one is the argument group title.Each disk with the same color is from the same argument group.\n(Right - click for next step) ";
        }
        else if (tController.CurrentTutorialStep == 32)
        {
            ArrowText.text = "If you left-click on the disk, you can see other crucial information: Moral Values.";
        }
        else if (tController.CurrentTutorialStep == 33)
        {
            ArrowText.text = "Moral values are the effects when you use that argument on the courtroom.\n (Right-click for next-step)";
        }
        else if (tController.CurrentTutorialStep == 43)
        {
            ArrowText.text = "Evidence disks have to be combined with any argument to use in the courtroom. If you properly combine with a related one, they can boost your defense.\n(Right-click for next step)";
        }
    }


}
